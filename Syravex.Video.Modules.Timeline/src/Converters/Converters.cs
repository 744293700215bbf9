/*
 * Two WPF binding converters: one maps booleans to visibility and back, the other colors a player
 * tile green when live or empty and red otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Syravex.Video.Modules.Timeline.Converters
{
  public class BoolToVisibilityConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Any input that is not a bool gives null instead of a Visibility.
      if (!(value is bool))
      {
        return null;
      }

      bool isvisible = (bool)value;

      if (isvisible)
      {
        return Visibility.Visible;
      }

      // False gives Collapsed, not Hidden, so the element takes no layout space.
      return Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (!(value is Visibility))
      {
        return null;
      }

      Visibility visibility = (Visibility)value;

      // Only Visible converts back to true; Hidden and Collapsed both give false.
      if (visibility == Visibility.Visible)
      {
        return true;
      }

      return false;
    }

    #endregion
  }

  public class PlayerModeToColorConverter : IValueConverter
  {
    #region IValueConverter Members

    /// <summary>
    /// Opaque green brush, created once per converter instance.
    /// </summary>
    Brush m_LiveBrush = new SolidColorBrush(Color.FromArgb(255, 23, 187, 15));

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      Infrastructure.Interface.IPlayerTile tile = (value as Infrastructure.Interface.IPlayerTile);

      // A missing tile or a tile without content also gets the live brush; only a tile with
      // content in another play mode gets red.
      if (tile == null || tile.Content == null || tile.PlayMode == Infrastructure.Interface.BusinessEntities.ContentType.Live)
        return m_LiveBrush;

      return Brushes.Red;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion
  }

}
