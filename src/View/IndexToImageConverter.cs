/*
 * Maps a scene index to one of four bundled pictures, or in border mode supplies a text
 * placeholder brush for index -1. The pictures and the brush are static, so every instance shares
 * them.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Calculator.Properties;
using System.Windows.Media;

namespace Calculator.View
{
  [ValueConversion(typeof (int), typeof (BitmapImage))]
  public class IndexToImageConverter : IValueConverter
  {
    public static BitmapImage YardImage;
    public static BitmapImage CorridorImage;
    public static BitmapImage StreetImage;
    public static BitmapImage ProdectionImage;
    public static VisualBrush NoTextImage;

    /// <summary>
    /// Each construction reloads the pictures and rebuilds the brush, replacing what earlier
    /// instances set.
    /// </summary>
    public IndexToImageConverter()
    {
      IndexToImageConverter.YardImage = new BitmapImage(new Uri("pack://application:,,,/Resources/house.jpg"));
      IndexToImageConverter.CorridorImage = new BitmapImage(new Uri("pack://application:,,,/Resources/corridor.jpg"));
      IndexToImageConverter.StreetImage = new BitmapImage(new Uri("pack://application:,,,/Resources/street.jpg"));
      IndexToImageConverter.ProdectionImage = new BitmapImage(new Uri("pack://application:,,,/Resources/production.jpg"));
      IndexToImageConverter.NoTextImage = new VisualBrush();
      System.Windows.Controls.Label label = new System.Windows.Controls.Label();
      label.Content = "Изображение сцены";
      // A VisualBrush stretches its visual to fill the painted area by default, so this small font
      // size only fixes the label's proportions.
      label.FontSize = 1.0;
      label.FontStyle = System.Windows.FontStyles.Oblique;
      label.FontFamily = new FontFamily("Times NewRoman");
      label.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);
      IndexToImageConverter.NoTextImage.Visual = label;
    }

    public bool IsBorder { get; set; }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The value must be a boxed int; any other type throws here.
      int index = (int) value;
      // In border mode only -1 yields the placeholder, and every other index yields null.
      if (this.IsBorder)
      {
        if (index != -1)
          return null;
        return IndexToImageConverter.NoTextImage;
      }
      // Indexes 0 to 3 pick YardImage, CorridorImage, StreetImage and ProdectionImage; any other
      // index gives null.
      switch (index)
      {
        case 0:
          return IndexToImageConverter.YardImage;

        case 1:
          return IndexToImageConverter.CorridorImage;

        case 2:
          return IndexToImageConverter.StreetImage;

        case 3:
          return IndexToImageConverter.ProdectionImage;

        default:
          return null;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
