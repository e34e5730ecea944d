/*
 * Builds the final evaluation of one product over a selected set of its blocks. Forward navigation
 * loads the product by id and feeds the first reading of every measurement in the selected blocks
 * into a StatistikEwBlk. That statistic is wrapped for display and a histogram, and a
 * ProcessStatistic is then derived from it and rendered as text lines. The order matters:
 * BuildProcessStatistic reads Statistic, so CalcStatistic must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Pelnenix.VelneVel.UIData;
using Pelnenix.VelneVel.UiData;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
  public class FinalEvaluationPageViewModel : ViewModelBaseNavigationAware
  {
    private readonly IProductUiProvider _productUiProvider;
    private IProductReadingTypeMapUi _productReadingTypeMapUi;
    private IProductUi _product;
    private ObservableCollection<IMeasurementUi> _measurements;
    private StatistikEwBlkUi _statistic;
    private HistogramData _histogramData;

    public IProductUi Product
    {
      get { return _product; }
      set { SetProperty(ref _product, value); }
    }

    public IReadOnlyCollection<IMeasurementUi> Measurements => _measurements;
    public StatistikEwBlkUi Statistic
    {
      get { return _statistic; }
      private set { SetProperty(ref _statistic, value); }
    }

    public ObservableCollection<string> ProcessStatisticItems
    {
      get { return _processStatisticItems; }
      set { SetProperty(ref _processStatisticItems, value); }
    }

    private ObservableCollection<string> _processStatisticItems
      = new ObservableCollection<string>();

    public FinalEvaluationPageViewModel(IProductUiProvider productUiProvider, INavigationService navigationService) :
      base(navigationService)
    {
      _productUiProvider = productUiProvider;
    }

    public override void OnNavigatedTo(NavigationParameters parameters)
    {
      base.OnNavigatedTo(parameters);

      // Returning from another page keeps the product, statistics and text lines as they were.
      if (parameters.IsBackNav())
      {
        return;
      }

      var blockIds = GetObjectFromNavigationContext<List<int>>(parameters);
      var prodId = GetObjectFromNavigationContext<int>(parameters);

      Product = _productUiProvider.GetProductById(prodId);
      // This must be set before CalcStatistic, which passes it to HistogramData.
      _productReadingTypeMapUi = Product.FirstProductReadingTypeMap;
      Statistic = CalcStatistic(blockIds);
      BuildProcessStatistic(blockIds);
    }

    /// <summary>
    /// mwgt and mwgo come from the statistic's tolerance limits. The lines are a header, Ugw and
    /// Ogw converted to the display unit, a blank separator, a second header, mwgt and mwgo
    /// unconverted, Cp, and Sp with a percent sign. A missing header resource becomes an empty
    /// line.
    /// </summary>
    private void BuildProcessStatistic(IList<int> blockIds)
    {
      Statistic.StatistikEw.GetTolGrenzen(out double mwgt, out double mwgo);
      var unit = Statistic.UnitName;

      var statistic = new ProcessStatistic(Product.GenerateStatisticProductWithBlocks(blockIds));
      statistic.Calculate(mwgt, mwgo);

      ProcessStatisticItems.Add(Resources.blockstatistics_act_hint ?? "");
      ProcessStatisticItems.Add($"{Resources.all_lsl} {FormatDoubleHigh(_productReadingTypeMapUi.ConvertToDisplayUnit(statistic.Ugw))} {unit}");
      ProcessStatisticItems.Add($"{Resources.all_usl} {FormatDoubleHigh(_productReadingTypeMapUi.ConvertToDisplayUnit(statistic.Ogw))} {unit}");
      ProcessStatisticItems.Add("");
      ProcessStatisticItems.Add(Resources.blockstatistics_act_current_process ?? "");
      ProcessStatisticItems.Add($"{Resources.all_lsl} {FormatDoubleHigh(mwgt)} {unit}");
      ProcessStatisticItems.Add($"{Resources.all_usl} {FormatDoubleHigh(mwgo)} {unit}");
      ProcessStatisticItems.Add($"{Resources.blockstatistics_act_cp} {FormatDoubleHigh(statistic.Cp)}");
      ProcessStatisticItems.Add($"{Resources.blockstatistics_act_reject_rate} {FormatDoubleHigh(statistic.Sp)}%");
    }

    /// <summary>
    /// Negative infinity is shown as "---"; every other value uses high display precision.
    /// </summary>
    private static string FormatDoubleHigh(double value)
    {
      return double.IsNegativeInfinity(value) ? "---" : DisplayFormatter.Format(value, DataModel.Contract.DisplayPrecisions.High);
    }

    /// <summary>
    /// Tolerance limits are set only when the first reading type map has them. Blocks are visited
    /// in the product's order, not in the order of blockIds, and ids with no matching block are
    /// ignored. Each measurement needs at least one reading, because ElementAt(0) throws otherwise.
    /// SetBlockabschluss follows every selected block, even an empty one. The histogram uses the
    /// same first-reading values. An empty selection or a null product yields an empty statistic.
    /// </summary>
    private StatistikEwBlkUi CalcStatistic(IList<int> blockIds)
    {
      var statistic = new StatistikEwBlk();
      var productReadingTypeMapUi = Product?.ProductReadingTypeMaps?.ElementAt(0);
      if (productReadingTypeMapUi?.AreTolerancesSet ?? false)
      {
        statistic.SetTolGrenzen(productReadingTypeMapUi.ToleranceBottomValue, productReadingTypeMapUi.ToleranceTopValue);
      }      

      _measurements = new ObservableCollection<IMeasurementUi>();
      if (Product != null)
      {
        foreach (var block in Product.Blocks)
        {
          if (blockIds.Contains(block.ID))
          {
            foreach (var mess in block.Measurements)
            {
              _measurements.Add(mess);
              var measurementValue = mess.Readings.ElementAt(0).Value;
              statistic.AddMw(measurementValue);
            }

            statistic.SetBlockabschluss();
          }
        }
      }

      var values = _measurements.Select(m => m.Readings.ElementAt(0).Value);
      HistogramData = new HistogramData(values, _productReadingTypeMapUi);
      
      return new StatistikEwBlkUi(statistic, productReadingTypeMapUi);
    }

    public HistogramData HistogramData
    {
      get { return _histogramData; }
      private set { SetProperty(ref _histogramData, value); }
    }
  }
}
