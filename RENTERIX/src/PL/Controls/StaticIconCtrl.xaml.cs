/*
 * Exposes a bindable fill brush, path geometry and size for an icon whose visuals are defined in
 * XAML. The CLR properties are thin wrappers over the registered dependency properties.
 */
using System.Windows;
using System.Windows.Media;

namespace RENTERIX.PL.Controls;

public partial class StaticIconCtrl
{
    /// <summary>
    /// The default is the shared Brushes.Black instance, so every icon is black until FillColor is
    /// set.
    /// </summary>
    public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register(
        nameof(FillColor),
        typeof(Brush),
        typeof(StaticIconCtrl),
        new PropertyMetadata(Brushes.Black));
    
    /// <summary>
    /// No metadata is given, so ImageData defaults to null.
    /// </summary>
    public static readonly DependencyProperty ImageDataProperty = DependencyProperty.Register(
        nameof(ImageData),
        typeof(Geometry),
        typeof(StaticIconCtrl));
    
    /// <summary>
    /// The default must be a double literal (15d), because WPF rejects a default whose type does
    /// not match the registered double. Width and height default separately, so setting only one
    /// leaves the other at 15.
    /// </summary>
    public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register(
        nameof(ImageWidth),
        typeof(double),
        typeof(StaticIconCtrl),
        new PropertyMetadata(15d));
    
    public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register(
        nameof(ImageHeight),
        typeof(double),
        typeof(StaticIconCtrl),
        new PropertyMetadata(15d));
    
    public Brush FillColor
    {
        get => (Brush)GetValue(FillColorProperty);
        set => SetValue(FillColorProperty, value);
    }
    
    public Geometry ImageData
    {
        get => (Geometry)GetValue(ImageDataProperty);
        set => SetValue(ImageDataProperty, value);
    }
    
    public double ImageWidth
    {
        get => (double)GetValue(ImageWidthProperty);
        set => SetValue(ImageWidthProperty, value);
    }

    public double ImageHeight
    {
        get => (double)GetValue(ImageHeightProperty);
        set => SetValue(ImageHeightProperty, value);
    }
    
    public StaticIconCtrl()
    {
        InitializeComponent();
    }
}
