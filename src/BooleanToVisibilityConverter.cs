/*
 * Maps a bool to Visible or Collapsed for XAML bindings, and maps Visible back to true.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace NorriRen
{
    public sealed class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null or any non-bool input counts as false and collapses the element.
            return (value is bool && (bool)value) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
