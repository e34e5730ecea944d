/*
 * Turns a sequence of readings and two tolerance limits into two chart series. The first series
 * has one bar per reading, spanning from the reading to the midpoint of the limits. The second
 * series has the same bars, except that a reading strictly inside the limits becomes a zero-height
 * bar at the midpoint. Changing Readings or either tolerance limit rebuilds both series at once. A
 * settings-changed message from the bound messenger rebuilds them on the main thread after a
 * one-second debounce. At most the last ten readings are plotted, and the selected index is moved
 * to the last point while user selection is blocked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData.Measurements;
using Pelnenix.VelneVel.UIData.Measurements.Messages;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Controls
{
	/// <summary>XAML code behind for ToleranceLimitBarsControl.xaml</summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ToleranceLimitBarsControl : ContentView
	{
		/// <summary>Defines the _messenger bindable property.</summary>
		public static readonly BindableProperty MessengerProperty = BindableProperty.Create(
			propertyName: "_messenger",
			returnType: typeof(IMessenger),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnMessengerPropertyChanged);

		/// <summary>Defines the ChartDataPoints bindable property.</summary>
		protected static readonly BindableProperty ChartDataPointsProperty = BindableProperty.Create(
			propertyName: "ChartDataPoints",
			returnType: typeof(ObservableCollection<ChartDataPoint>),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultBindingMode: BindingMode.OneWay);

		/// <summary>Defines the ChartOutsideDataPoints bindable property.</summary>
		protected static readonly BindableProperty ChartOutsideDataPointsProperty = BindableProperty.Create(
			propertyName: "ChartOutsideDataPoints",
			returnType: typeof(ObservableCollection<ChartDataPoint>),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultBindingMode: BindingMode.OneWay);

		/// <summary>Defines the Readings bindable property.</summary>
		public static readonly BindableProperty ReadingsProperty = BindableProperty.Create(
			propertyName: "Readings",
			returnType: typeof(IEnumerable<ReadingUi>),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnUpdateReadings);

		/// <summary>Defines the UpperToleranceLimit bindable property.</summary>
		public static readonly BindableProperty UpperToleranceLimitProperty = BindableProperty.Create(
			propertyName: "UpperToleranceLimit",
			returnType: typeof(double),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultValue: double.NaN,
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnUpdateLimits);

		/// <summary>Defines the LowerToleranceLimit bindable property.</summary>
		public static readonly BindableProperty LowerToleranceLimitProperty = BindableProperty.Create(
			propertyName: "LowerToleranceLimit",
			returnType: typeof(double),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultValue: double.NaN,
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnUpdateLimits);

		/// <summary>Defines the UpperLimit bindable property.</summary>
		protected static readonly BindableProperty UpperLimitProperty = BindableProperty.Create(
			propertyName: "UpperLimit",
			returnType: typeof(double),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultValue: double.NaN,
			defaultBindingMode: BindingMode.OneWay);

		/// <summary>Defines the LowerLimit bindable property.</summary>
		protected static readonly BindableProperty LowerLimitProperty = BindableProperty.Create(
			propertyName: "LowerLimit",
			returnType: typeof(double),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultValue: double.NaN,
			defaultBindingMode: BindingMode.OneWay);

		/// <summary>Defines the MeanValue bindable property.</summary>
		protected static readonly BindableProperty MeanValueProperty = BindableProperty.Create(
			propertyName: "MeanValue",
			returnType: typeof(double),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultValue: double.NaN,
			defaultBindingMode: BindingMode.OneWay);

		/// <summary>Defines the SelectedDataPointIndex bindable property.</summary>
		protected static readonly BindableProperty SelectedDataPointIndexProperty = BindableProperty.Create(
			propertyName: nameof(SelectedDataPointIndex),
			returnType: typeof(int),
			declaringType: typeof(ToleranceLimitBarsControl),
			defaultValue:default(int),
			defaultBindingMode: BindingMode.OneWay);

		/// <summary>
		/// Number of most recent readings kept when building the series; older readings are
		/// dropped.
		/// </summary>
		private const int MaxCount = 10;
		/// <summary>
		/// Held so that the same subscription can be passed back to the messenger when the
		/// Messenger property is replaced.
		/// </summary>
		private ISubscription<ValueDisplaySettingsChangedMessage> _valueDisplaySettingsChangedSubscription;
		/// <summary>
		/// Debounce timer for settings messages; null whenever no delayed rebuild is pending.
		/// </summary>
		private Timer _timer;

		/// <summary>Gets or sets the value of the _messenger bindable property.</summary>
		public IMessenger Messenger
		{
			get => (IMessenger)GetValue(MessengerProperty);
			set => SetValue(MessengerProperty, value);
		}

		/// <summary>Gets or sets the value of the ChartDataPoints bindable property.</summary>
		public ObservableCollection<ChartDataPoint> ChartDataPoints
		{
			get => (ObservableCollection<ChartDataPoint>)GetValue(ChartDataPointsProperty);
			set => SetValue(ChartDataPointsProperty, value);
		}

		/// <summary>Gets or sets the value of the ChartOutsideDataPoints bindable property.</summary>
		public ObservableCollection<ChartDataPoint> ChartOutsideDataPoints
		{
			get => (ObservableCollection<ChartDataPoint>)GetValue(ChartOutsideDataPointsProperty);
			set => SetValue(ChartOutsideDataPointsProperty, value);
		}

		/// <summary>Gets or sets the value of the Readings bindable property.</summary>
		public IEnumerable<ReadingUi> Readings
		{
			get => (IEnumerable<ReadingUi>)GetValue(ReadingsProperty);
			set => SetValue(ReadingsProperty, value);
		}

		/// <summary>Gets or sets the value of the UpperToleranceLimit bindable property.</summary>
		public double UpperToleranceLimit
		{
			get => (double)GetValue(UpperToleranceLimitProperty);
			set => SetValue(UpperToleranceLimitProperty, value);
		}

		/// <summary>Gets or sets the value of the LowerToleranceLimit bindable property.</summary>
		public double LowerToleranceLimit
		{
			get => (double)GetValue(LowerToleranceLimitProperty);
			set => SetValue(LowerToleranceLimitProperty, value);
		}

		/// <summary>Gets or sets the value of the UpperLimit bindable property.</summary>
		public double UpperLimit
		{
			get => (double)GetValue(UpperLimitProperty);
			set => SetValue(UpperLimitProperty, value);
		}

		/// <summary>Gets or sets the value of the LowerLimit bindable property.</summary>
		public double LowerLimit
		{
			get => (double)GetValue(LowerLimitProperty);
			set => SetValue(LowerLimitProperty, value);
		}

		/// <summary>Gets or sets the value of the MeanValue bindable property.</summary>
		public double MeanValue
		{
			get => (double)GetValue(MeanValueProperty);
			set => SetValue(MeanValueProperty, value);
		}

        /// <summary>Gets or sets the value of the SelectedDataPointIndex bindable property.</summary>
		public int SelectedDataPointIndex
		{
			get => (int)GetValue(SelectedDataPointIndexProperty);
			set => SetValue(SelectedDataPointIndexProperty, value);
		}

		/// <summary>Initializes a new instance of the <see cref="ToleranceLimitBarsControl"/> class.</summary>
		public ToleranceLimitBarsControl()
		{
			InitializeComponent();
			// Both collections are created once here and afterwards only cleared and refilled by
			// TransferDataPoints, so anything bound to them keeps seeing the same instances.
			ChartDataPoints = new ObservableCollection<ChartDataPoint>();
			ChartOutsideDataPoints = new ObservableCollection<ChartDataPoint>();
		}

		private static void OnUpdateReadings(BindableObject bindable, object oldvalue, object newvalue)
		{
			// A null new value is ignored, so clearing Readings leaves the previously built points
			// on the chart until the limits change or a settings message arrives.
			if (bindable is ToleranceLimitBarsControl control && newvalue is IEnumerable<ReadingUi> readings)
				control.CreateChartDataPoints(readings);
		}

		/// <summary>
		/// Moves the settings subscription from the old messenger to the new one, so only the
		/// current messenger can trigger rebuilds.
		/// </summary>
		private static void OnMessengerPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is ToleranceLimitBarsControl control)
			{
				if (oldvalue is IMessenger oldMessenger)
					control.UnSubscribe(oldMessenger);
				if (newvalue is IMessenger newMessenger)
					control.Subscribe(newMessenger);
			}
		}

		private void Subscribe(IMessenger messenger)
		{
			_valueDisplaySettingsChangedSubscription =
				messenger.SubscribeWeak<ValueDisplaySettingsChangedMessage>(OnValueDisplaySettingsChanged, true);
		}

		private void OnValueDisplaySettingsChanged(ValueDisplaySettingsChangedMessage obj)
		{
			// The first message starts a one-shot timer: a period of -1 means it fires once after
			// 1000 ms. Further messages before it fires push the due time back another second, so
			// a burst of messages causes a single rebuild.
			if (_timer == null)
			{
				_timer = new Timer(DelayedCreatePoints, null, 1000, -1);
				return;
			}

			_timer.Change(1000, -1);
		}

		private void DelayedCreatePoints(object state)
		{
			// The field is cleared before disposing, so the next message creates a fresh timer
			// instead of calling Change on a disposed one.
			var timer = _timer;
			_timer = null;
			timer.Dispose();

			// Timer callbacks run on a pool thread, while the rebuild sets bindable properties and
			// bound collections, so the work is marshalled to the main thread.
			Device.BeginInvokeOnMainThread(() => CreateChartDataPoints(Readings));
		}

		private void UnSubscribe(IMessenger messenger)
		{
			messenger.UnSubscribe(_valueDisplaySettingsChangedSubscription);
		}


		/// <summary>
		/// Runs whenever either tolerance limit changes. While the other limit is still at its NaN
		/// default, every derived value is NaN and the rebuild empties both series.
		/// </summary>
		private static void OnUpdateLimits(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (bindable is ToleranceLimitBarsControl control)
			{
				// Widens the plot range by a tenth of the tolerance band on each side. Example:
				// limits 10 and 20 give a tenth of 1, so UpperLimit is 21 and LowerLimit is 9.
				var tenthPartOfLimits = Math.Abs(control.UpperToleranceLimit - control.LowerToleranceLimit) / 10;
				control.UpperLimit = control.UpperToleranceLimit + tenthPartOfLimits;
				control.LowerLimit = control.LowerToleranceLimit - tenthPartOfLimits;
				control.CreateChartDataPoints(control.Readings);
			}
		}

		private ChartDataPoint CreateChartDataPoint(double reading, double mean, ref int count)
		{
			// The x value is the current count, which is then incremented for the next point. High
			// is the larger of reading and mean and low the smaller, so a bar always spans between
			// them. Example: reading 12 with mean 15 gives high 15, low 12.
			return new ChartDataPoint(count++, Math.Max(reading, mean), Math.Min(reading, mean));
		}

		private ChartDataPoint CreateChartOutsideDataPoint(double reading, double mean, ref int count)
		{
			// The comparison is strict, so a reading exactly on a limit counts as outside.
			// Example: with limits 10 and 20, reading 20 gives a bar from 15 to 20, while 19.9
			// gives a zero-height bar at 15.
			return reading < UpperToleranceLimit && reading > LowerToleranceLimit ? CreateChartDataPoint(mean, mean, ref count) : CreateChartDataPoint(reading, mean, ref count);
		}

		private void CreateChartDataPoints(IEnumerable<ReadingUi> readings)
		{
			// The mean is the midpoint of the limits. If either limit is NaN, or readings is null,
			// both local collections stay null and the series are emptied below.
			var mean = (UpperToleranceLimit + LowerToleranceLimit) / 2;
			ObservableCollection<ChartDataPoint> chartDataPoints = null;
			ObservableCollection<ChartDataPoint> chartOutsideDataPoints = null;
			if (!double.IsNaN(mean) && readings != null)
			{
				MeanValue = mean;
				var readingList = readings.ToList();
				// Keeps only the newest MaxCount readings. Example: 14 readings skip 4, leaving
				// readings 5 to 14, plotted at x 1 to 10.
				readingList = readingList.Skip(Math.Max(0, readingList.Count - MaxCount)).ToList();

				// Each series has its own counter starting at 1, so point i of both series shares
				// the same x value.
				var count = 1;
				chartOutsideDataPoints = new ObservableCollection<ChartDataPoint>(readingList
				   .ConvertAll(readingUi => CreateChartOutsideDataPoint(readingUi.Value, mean, ref count)));
				var count2 = 1;
				chartDataPoints = new ObservableCollection<ChartDataPoint>(readingList
				   .ConvertAll(readingUi => CreateChartDataPoint(readingUi.Value, mean, ref count2)));
			}

			// Both targets are refilled on every call, including when the sources are null, so an
			// invalid state always shows an empty chart rather than stale bars.
			TransferDataPoints(chartDataPoints, ChartDataPoints);
			TransferDataPoints(chartOutsideDataPoints, ChartOutsideDataPoints);
			// Points at the last plotted bar. When the series is empty, Count - 1 gives -1; the
			// fallback of 0 applies only if ChartDataPoints itself is null.
			SelectedDataPointIndex = ChartDataPoints?.Count - 1 ?? 0; // try to select the last data
		}

		private void TransferDataPoints(ObservableCollection<ChartDataPoint> sourceDataPoints,
		  ObservableCollection<ChartDataPoint> targetDataPoints)
		{
			// Refills the existing target in place, adding the points in source order; a null
			// source leaves the target empty. The target must be non-null.
			targetDataPoints.Clear();
			if (sourceDataPoints != null)
				foreach (var chartDataPoint in sourceDataPoints)
					targetDataPoints.Add(chartDataPoint);
		}

		private void SfChart_OnSelectionChanging(object sender, ChartSelectionChangingEventArgs e)
		{
			// Selection is driven only through SelectedDataPointIndex, so taps on the chart cannot
			// change which bar is highlighted.
			e.Cancel = true; // do not allow manual user selection
		}
	}
}
