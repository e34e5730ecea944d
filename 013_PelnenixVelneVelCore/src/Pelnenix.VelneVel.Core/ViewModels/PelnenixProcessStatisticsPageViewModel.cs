/*
 * Backs a statistics input page. When DoMathCommand runs, five text fields bound to X, S, V, USL
 * and LSL are parsed and passed to PelnenixProcessStatistics.DoMath. The result's message list and
 * per-field state flags are then copied back into bindable properties. Those flags start as true
 * before any calculation has run.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
	using global::DeviceCommunication.Contract;
	using Infrastructure;
	using Prism.Commands;
	using Prism.Navigation;
	using System.Collections.Generic;
	using System.Windows.Input;
	using Tools.Contract.Logging;
	using Pelnenix.VelneVel.UiData.PelnenixStatistics;


	/// <summary>
	/// view model of PelnenixProcessStatisticsPage
	/// </summary>
	public class PelnenixProcessStatisticsPageViewModel : Base.Prism.ViewModelBaseNavigationAware
	{
		string _X, _S, _V, _USL, _LSL;
		List<string> _SList;

		// State and error messages
		bool _SState = true, _XState = true, _VState = true, _OgwState = true, _UgwState = true;

        #region Constructor
        public PelnenixProcessStatisticsPageViewModel(INavigationService navigationService)
			: base(navigationService)
		{

		}
		#endregion

		public bool SState
		{
			get => _SState;
			set
            {
                SetProperty(ref _SState, value);
            }
		}

		public bool XState
		{
			get => _XState;
			set
            {
                SetProperty(ref _XState, value);
            }
		}

		public bool VState
		{
			get => _VState;
			set
            {
                SetProperty(ref _VState, value);
            }
		}

		public bool OgwState
		{
			get => _OgwState;
			set
            {
                SetProperty(ref _OgwState,value);
            }
		}

		public bool UgwState
		{
			get => _UgwState;
			set
            {
                SetProperty(ref _UgwState, value);
            }
		}

		public string X { get => _X; set
        {
            SetProperty(ref _X, value);
            } }
		public string S { get => _S; set
        {
            SetProperty(ref _S, value);
                } }
		public string V { get => _V; set
        {
            SetProperty(ref _V,value);
                }
            }
		public string USL { get => _USL; set
		{
                SetProperty(ref _USL, value);
            } }
		public string LSL { get => _LSL; set
		{
                SetProperty(ref _LSL, value);
            }
		}
        public List<string> SList { get => _SList; set
        {
                    SetProperty(ref _SList,value);
                } }
		public ICommand DoMathCommand
		{
			// A new DelegateCommand is created on every get. Each one invokes DoMath with no
			// can-execute condition.
			get { return new DelegateCommand(DoMath); }
		}

		void DoMath()
		{
			StringToDoubleOrNaN(S, out double s);
			StringToDoubleOrNaN(X, out double x);
			StringToDoubleOrNaN(V, out double v);
			StringToDoubleOrNaN(LSL, out double lsl);
			StringToDoubleOrNaN(USL, out double usl);
			// Arguments are passed in the order s, x, v, usl, lsl, with usl before lsl. Any input
			// that failed to parse arrives as NaN.
			var res = PelnenixProcessStatistics.DoMath(s, x, v, usl, lsl);
			SList = res.GetMessages();
			SState = res.SState;
			XState = res.XState;
			VState = res.VState;
			OgwState = res.OGWState;
			UgwState = res.UGWState;
		}

		/// <summary>
		/// TryParse without a format provider uses the current culture, so "1,5" and "1.5" may
		/// parse differently. Null, empty or "abc" give NaN rather than 0.
		/// </summary>
		void StringToDoubleOrNaN(string s, out double d)
		{
			if (!double.TryParse(s, out d))
			{
				d = double.NaN;
			}
		}
	}
}
