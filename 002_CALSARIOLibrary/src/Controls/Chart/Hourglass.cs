/*
 * A templated control that draws an hourglass whose fill follows HourglassValue. Setting
 * HourglassValue derives the three scale properties. OnApplyTemplate binds those properties to the
 * ScaleY of the ScaleTransforms named LowerFillScale, UpperFillScale and FlowScale in the
 * template, so those parts resize whenever the value changes. Any of these parts that the template
 * lacks is skipped.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace CALSARIO.Library.Controls.Chart
{
  public class Hourglass : ContentControl
  {
    #region Dependency Properties
    /// <summary>
    /// The default accent brush is read once, when the property is registered during static
    /// initialization.
    /// </summary>
    public static readonly DependencyProperty HourglassBrushProperty = DependencyProperty.Register("HourglassBrush", typeof(SolidColorBrush), typeof(Hourglass), new PropertyMetadata(PhoneAccentBrushes.Accent.Brush));


    public SolidColorBrush HourglassBrush
    {
      get { return (SolidColorBrush)GetValue(HourglassBrushProperty); }
      set { SetValue(HourglassBrushProperty, value); }
    }

    /// <summary>
    /// Shared by every instance as the default value of the border brush property.
    /// </summary>
    private static SolidColorBrush hourglassStandardBorderBrush = new SolidColorBrush(Colors.DarkGray);
    public static readonly DependencyProperty HourglassBorderBrushProperty = DependencyProperty.Register("HourglassBorderBrush", typeof(SolidColorBrush), typeof(Hourglass), new PropertyMetadata(hourglassStandardBorderBrush));

    public SolidColorBrush HourglassBorderBrush
    {
      get { return (SolidColorBrush)GetValue(HourglassBorderBrushProperty); }
      set { SetValue(HourglassBorderBrushProperty, value); }
    }

    /// <summary>
    /// The default of 1 matches the scale defaults: upper 1, lower 0, flow 1. A new control is
    /// therefore consistent even though the callback runs only when the value changes.
    /// </summary>
    public static readonly DependencyProperty HourglassValueProperty = DependencyProperty.Register("HourglassValue", typeof(double), typeof(Hourglass), new PropertyMetadata(1d, ValuePropertyChanged));

    public double HourglassValue
    {
      get { return (double)GetValue(HourglassValueProperty); }
      set { SetValue(HourglassValueProperty, value); }
    }

    private static void ValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eargs)
    {
      Hourglass o = sender as Hourglass;
      if (o != null)
      {
        // For example, 0.25 gives lower 0.75, upper 0.25 and flow 0.25. Values are passed through
        // unclamped, so 1.5 gives lower -0.5.
        double val = (double)eargs.NewValue;
        o.ScaleLowerFill = 1 - val;
        o.ScaleUpperFill = val;
        o.ScaleFlow = val;
      }
    }


    public static readonly DependencyProperty ScaleLowerFillProperty = DependencyProperty.Register("ScaleLowerFill", typeof(double), typeof(Hourglass), new PropertyMetadata(0d));

    public double ScaleLowerFill
    {
      get { return (double)GetValue(ScaleLowerFillProperty); }
      set { SetValue(ScaleLowerFillProperty, value); }
    }

    public static readonly DependencyProperty ScaleUpperFillProperty = DependencyProperty.Register("ScaleUpperFill", typeof(double), typeof(Hourglass), new PropertyMetadata(1d));

    public double ScaleUpperFill
    {
      get { return (double)GetValue(ScaleUpperFillProperty); }
      set { SetValue(ScaleUpperFillProperty, value); }
    }

    public static readonly DependencyProperty ScaleFlowProperty = DependencyProperty.Register("ScaleFlow", typeof(double), typeof(Hourglass), new PropertyMetadata(1d));

    public double ScaleFlow
    {
      get { return (double)GetValue(ScaleFlowProperty); }
      set { SetValue(ScaleFlowProperty, value); }
    }
    #endregion

    public Hourglass()
    {
      // Makes the control look up its default style by the Hourglass type.
      this.DefaultStyleKey = typeof(Hourglass);
    }

    public override void OnApplyTemplate()
    {
      ScaleTransform lowerFillScale = GetTemplateChild("LowerFillScale") as ScaleTransform;
      if (lowerFillScale != null)
      {
        // The source is the control itself, so a later change to ScaleLowerFill rescales this
        // transform.
        BindingOperations.SetBinding(lowerFillScale, ScaleTransform.ScaleYProperty, new Binding() { Source = this, Path = new PropertyPath("ScaleLowerFill") });
      }

      ScaleTransform upperFillScale = GetTemplateChild("UpperFillScale") as ScaleTransform;
      if (upperFillScale != null)
      {
        BindingOperations.SetBinding(upperFillScale, ScaleTransform.ScaleYProperty, new Binding() { Source = this, Path = new PropertyPath("ScaleUpperFill") });
      }

      ScaleTransform flowFillScale = GetTemplateChild("FlowScale") as ScaleTransform;
      if (flowFillScale != null)
      {
        BindingOperations.SetBinding(flowFillScale, ScaleTransform.ScaleYProperty, new Binding() { Source = this, Path = new PropertyPath("ScaleFlow") });
      }
      base.OnApplyTemplate();
    }
  }
}
