// Stands in for Syncfusion.SfImageEditor.XForms' SfImageEditor: holds the image it is given; there is no editing surface here.
using System;
using System.ComponentModel;
using System.IO;
using Xamarin.Forms;

namespace Syncfusion.SfImageEditor.XForms
{
    public class SfImageEditor : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(SfImageEditor));

        public event EventHandler<ImageSavingEventArgs> ImageSaving;

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }

    public class ImageSavingEventArgs : CancelEventArgs
    {
        public Stream Stream { get; internal set; }
    }
}
