/*
 * Tapping the view flashes the free-running value label orange and pulses its scale, only while
 * the bound view model is connected and its free-running reading is not Ok; afterwards the label's
 * colour is bound again to that reading's state.
 */
using System;
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.UIData.Measurements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BigNumberPage : ContentView
    {
        public BigNumberPage()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_OnTapped(object sender,EventArgs e)
        {
            AnimateLabelFreeRunningValueAsync();
        }

        async void AnimateLabelFreeRunningValueAsync()
        {
            // A null reading also passes this check, because the null-conditional yields null,
            // which differs from Ok.
            if (BindingContext is MeasurementPageViewModel viewModel && viewModel.IsConnected 
                                                                    && viewModel.FreeRunningReading?.ValueState !=
                                                                    ReadingValueState.Ok)
            {
                var origColor = LabelFreeRunningValue.TextColor;
                LabelFreeRunningValue.TextColor = Color.Orange;

                await LabelFreeRunningValue.ScaleTo(1.2, (uint) 200);
                await LabelFreeRunningValue.ScaleTo(1, (uint) 200);

                LabelFreeRunningValue.TextColor = origColor;
                // Assigning TextColor directly replaces the one-way binding, so it is re-created
                // here to keep the colour following the value state.
                LabelFreeRunningValue.SetBinding(Label.TextColorProperty, new Binding("FreeRunningReading.ValueState", BindingMode.Default, new ReadingValueStateToColorConverter()));
            }
        }
    }
}
