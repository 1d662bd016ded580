/*
 * Defines a WPF user control whose look is set almost entirely through dependency properties.
 * These cover an arrow image, a filled path shape with an outline, and a caption. They also cover
 * three text parts (less significant, high significant and suffix), each with its own text,
 * visibility, font size, weight, margin and alignments. The constructor merges a shared resource
 * dictionary into the control's own resources and then loads the markup. Every property is
 * registered once, statically, with only a default value and no change callback or coercion. The
 * class therefore never reacts to a change itself; any visible effect depends on whatever reads
 * these properties, such as bindings in the control's markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for CustomTraderButton.xaml
    /// </summary>
    public partial class CustomTraderButton : UserControl
    {
        /// <summary>
        /// Each new button adds the same shared dictionary object to its own merged list, so every
        /// instance resolves shared keys to the same entries.
        /// </summary>
        public CustomTraderButton()
        {
            // The merge comes before InitializeComponent because static resource references in the
            // markup are resolved while it loads. With the two lines swapped, any key found only
            // in the shared dictionary would not be found during loading, and loading would fail.
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            // Builds the visual tree from the markup and connects named elements. When the button
            // is itself declared in markup, the caller's attribute values are applied after this
            // constructor returns, so during construction every property still holds its
            // registered default.
            InitializeComponent();
            
        }

        #region
        /// <summary>
        /// Each default in these registrations is created once, when the class is first
        /// initialized, and is returned to every instance that has no local, style or bound value.
        /// For reference-type defaults like this empty TransformGroup, one object is shared by all
        /// such buttons; assigning a new value replaces it only for that button. An empty
        /// TransformGroup applies no transformation.
        /// </summary>
        public static readonly DependencyProperty ArrowImageRenderTransformProperty =
       DependencyProperty.Register(
           "ArrowImageRenderTransform",
           typeof(TransformGroup),
           typeof(CustomTraderButton),
           new UIPropertyMetadata()
           {
               DefaultValue =
              new TransformGroup()
           });

        /// <summary>
        /// Like every wrapper here, this only forwards to GetValue and SetValue. Markup, styles,
        /// bindings and animations write through the property system directly, so code added to
        /// this setter would not run for them; reacting to changes needs a callback in the
        /// metadata. The name given to Register must stay equal to the wrapper's name for markup to
        /// find the property.
        /// </summary>
        public TransformGroup ArrowImageRenderTransform
        {
            get { return (TransformGroup)GetValue(ArrowImageRenderTransformProperty); }
            set { SetValue(ArrowImageRenderTransformProperty, value); }
        }

        /// <summary>
        /// Defaults to Top, so whatever is bound to this is pinned to the top of its available
        /// space until changed.
        /// </summary>
        public static readonly DependencyProperty ArrowImageVerticalAlignmentProperty =
         DependencyProperty.Register(
             "ArrowImageVerticalAlignment",
             typeof(VerticalAlignment),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                VerticalAlignment.Top
             });

        public VerticalAlignment ArrowImageVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(ArrowImageVerticalAlignmentProperty); }
            set { SetValue(ArrowImageVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// Defaults to Left, the opposite side from the Right default of PriceHorizontalAlignment.
        /// </summary>
        public static readonly DependencyProperty
           ArrowImageHorizontalAlignmentProperty =
       DependencyProperty.Register(
           "ArrowImageHorizontalAlignment",
           typeof(HorizontalAlignment),
           typeof(CustomTraderButton),
           new UIPropertyMetadata()
           {
               DefaultValue =
               HorizontalAlignment.Left
           });

        public HorizontalAlignment ArrowImageHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ArrowImageHorizontalAlignmentProperty); }
            set { SetValue(ArrowImageHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// The default white SolidColorBrush is a single object shared by every button that keeps
        /// the default.
        /// </summary>
        public static readonly DependencyProperty ArrowImageBackgroundColorProperty =
           DependencyProperty.Register(
               "ArrowImageBackgroundColor",
               typeof(Brush),
               typeof(CustomTraderButton),
               new UIPropertyMetadata()
               {
                   DefaultValue =
                  new SolidColorBrush(Colors.White)
               });

        public Brush ArrowImageBackgroundColor
        {
            get { return (Brush)GetValue(ArrowImageBackgroundColorProperty); }
            set { SetValue(ArrowImageBackgroundColorProperty, value); }
        }

        /// <summary>
        /// The default is Hidden rather than Collapsed. An element bound to this value is not drawn
        /// but keeps its layout space, so showing the arrow later does not move neighbouring
        /// elements, whereas Collapsed would give the space up.
        /// </summary>
        public static readonly DependencyProperty ArrowImageVisibilityProperty =
           DependencyProperty.Register(
               "ArrowImageVisibility",
               typeof(Visibility),
               typeof(CustomTraderButton),
               new UIPropertyMetadata()
               {
                   DefaultValue =
                Visibility.Hidden
               });

        public Visibility ArrowImageVisibility
        {
            get { return (Visibility)GetValue(ArrowImageVisibilityProperty); }
            set { SetValue(ArrowImageVisibilityProperty, value); }
        }

        /// <summary>
        /// The default width is 30 device-independent units, three times the ArrowImageHeight
        /// default of 10.
        /// </summary>
        public static readonly DependencyProperty ArrowImageWidthProperty =
       DependencyProperty.Register(
           "ArrowImageWidth",
           typeof(double),
           typeof(CustomTraderButton),
           new UIPropertyMetadata()
           {
               DefaultValue =
               30.0
           });

        /// <summary>
        /// The registered type is double, so calling SetValue(ArrowImageWidthProperty, 30) with an
        /// int throws, because the property system checks the exact type. This setter avoids that,
        /// since C# converts 30 to 30.0 before the call.
        /// </summary>
        public double ArrowImageWidth
        {
            get { return (double)GetValue(ArrowImageWidthProperty); }
            set { SetValue(ArrowImageWidthProperty, value); }
        }

        /// <summary>
        /// Zero on all four sides, so by default the arrow gets no extra spacing.
        /// </summary>
        public static readonly DependencyProperty ArrowImageMarginProperty =
          DependencyProperty.Register(
              "ArrowImageMargin",
              typeof(Thickness),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 new Thickness(0, 0, 0, 0)
              });

        /// <summary>
        /// Thickness is a struct, so the getter returns a copy; changing Left on that copy has no
        /// effect until the whole value is assigned back through this setter.
        /// </summary>
        public Thickness ArrowImageMargin
        {
            get { return (Thickness)GetValue(ArrowImageMarginProperty); }
            set { SetValue(ArrowImageMarginProperty, value); }
        }

        /// <summary>
        /// Height defaults to 10, a third of the default ArrowImageWidth.
        /// </summary>
        public static readonly DependencyProperty ArrowImageHeightProperty =
        DependencyProperty.Register(
            "ArrowImageHeight",
            typeof(double),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               10.0
            });

        public double ArrowImageHeight
        {
            get { return (double)GetValue(ArrowImageHeightProperty); }
            set { SetValue(ArrowImageHeightProperty, value); }
        }

        /// <summary>
        /// The default outline is parsed from path markup syntax once, when the class initializes.
        /// A malformed string would throw there and make the whole class unusable, not just this
        /// property. The parsed Geometry is shared by every button without its own value.
        /// </summary>
        public static readonly DependencyProperty ArrowPathDataProperty =
       DependencyProperty.Register(
           "ArrowPathData",
           typeof(Geometry),
           typeof(CustomTraderButton),
           new UIPropertyMetadata()
           {
               DefaultValue =
               Geometry.Parse("M28.190899,0.5 L41.229588,9.7946165 28.599476,20.534929 28.49431,15.378013 0.5,15.378013 0.5,4.983013 28.282322,4.983013 z")
           });

        /// <summary>
        /// Any Geometry can replace the default, such as one from Geometry.Parse or one built from
        /// PathFigure objects.
        /// </summary>
        public Geometry ArrowPathData
        {
            get { return (Geometry)GetValue(ArrowPathDataProperty); }
            set { SetValue(ArrowPathDataProperty, value); }
        }

        /// <summary>
        /// Defaults to Top, like the arrow's vertical alignment.
        /// </summary>
        public static readonly DependencyProperty PriceVerticalAlignmentProperty =
           DependencyProperty.Register(
               "PriceVerticalAlignment",
               typeof(VerticalAlignment),
               typeof(CustomTraderButton),
               new UIPropertyMetadata()
               {
                   DefaultValue =
                  VerticalAlignment.Top
               });

        public VerticalAlignment PriceVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(PriceVerticalAlignmentProperty); }
            set { SetValue(PriceVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// Defaults to Right, while the arrow defaults to Left.
        /// </summary>
        public static readonly DependencyProperty PriceHorizontalAlignmentProperty =
          DependencyProperty.Register(
              "PriceHorizontalAlignment",
              typeof(HorizontalAlignment),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 HorizontalAlignment.Right
              });

        public HorizontalAlignment PriceHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(PriceHorizontalAlignmentProperty); }
            set { SetValue(PriceHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// Registered with no default value, so ButtonStyle is null until set. A null Style on a
        /// FrameworkElement bound to this means that element falls back to its own implicit or
        /// theme style.
        /// </summary>
        public static readonly DependencyProperty ButtonStyleProperty =
            DependencyProperty.Register(
                "ButtonStyle",
                typeof(Style),
                typeof(CustomTraderButton),new UIPropertyMetadata()
                );

        public Style ButtonStyle
        {
            get { return (Style)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }

        /// <summary>
        /// A separate white SolidColorBrush from the one used as the arrow background default, so
        /// the two defaults are distinct objects.
        /// </summary>
        public static readonly DependencyProperty PriceColorProperty =
          DependencyProperty.Register(
              "PriceColor",
              typeof(Brush),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 new SolidColorBrush(Colors.White)
              });

        public Brush PriceColor
        {
            get { return (Brush)GetValue(PriceColorProperty); }
            set { SetValue(PriceColorProperty, value); }
        }

        /// <summary>
        /// Zero on every side by default.
        /// </summary>
        public static readonly DependencyProperty GridBtnMarginProperty =
         DependencyProperty.Register(
             "GridBtnMargin",
             typeof(Thickness),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                new Thickness(0, 0, 0, 0)
             });

        public Thickness GridBtnMargin
        {
            get { return (Thickness)GetValue(GridBtnMarginProperty); }
            set { SetValue(GridBtnMarginProperty, value); }
        }

        /// <summary>
        /// A thickness of 0, together with the Transparent default of PathBorderColor, means the
        /// shape has no visible outline by default. Both must change before an outline shows: a
        /// thickness alone draws in transparent paint, and a colour alone draws at zero width.
        /// </summary>
        public static readonly DependencyProperty PathBorderThicknessProperty =
        DependencyProperty.Register(
            "PathBorderThickness",
            typeof(double),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               0.0
            });

        public double PathBorderThickness
        {
            get { return (double)GetValue(PathBorderThicknessProperty); }
            set { SetValue(PathBorderThicknessProperty, value); }
        }

        public static readonly DependencyProperty PathBorderColorProperty =
              DependencyProperty.Register(
                  "PathBorderColor",
                  typeof(Brush),
                  typeof(CustomTraderButton),
                  new UIPropertyMetadata()
                  {
                      DefaultValue =
             new SolidColorBrush(Colors.Transparent)
                  });

        /// <summary>
        /// Any Brush is accepted, including gradients; no callback checks the value, so null is
        /// stored as given.
        /// </summary>
        public Brush PathBorderColor
        {
            get { return (Brush)GetValue(PathBorderColorProperty); }
            set { SetValue(PathBorderColorProperty, value); }
        }

        /// <summary>
        /// The default fill shape is parsed from path markup once, at class initialization. As with
        /// ArrowPathData, a parse failure there breaks the whole class, and the parsed object is
        /// shared by every button left at the default.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty =
           DependencyProperty.Register(
               "PathData",
               typeof(Geometry),
               typeof(CustomTraderButton),
               new UIPropertyMetadata()
               {
                   DefaultValue=
                   Geometry.Parse("M142.23438,47.65625 L350.21875,47.640625 350.21875,127.40619 255.49989,127.40619 255.49989,209.54688 142.21875,209.53125 z")
               });

        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set { SetValue(PathDataProperty, value); }
        }

        /// <summary>
        /// A vertical gradient: StartPoint (0.5, 0) and EndPoint (0.5, 1) are in the brush's
        /// default relative coordinates. The colours therefore run from the top edge to the bottom
        /// edge of whatever the brush fills, at any size.
        /// </summary>
        public static readonly DependencyProperty PathColorProperty =
           DependencyProperty.Register(
               "PathColor",
               typeof(Brush),
               typeof(CustomTraderButton),
               new UIPropertyMetadata()
               {
                   DefaultValue =
                  new LinearGradientBrush(){
                      StartPoint = Point.Parse("0.5, 0"),
                      EndPoint = Point.Parse("0.5,1"),
                      GradientStops = new GradientStopCollection()
                      {
                          new GradientStop((Color)ColorConverter.ConvertFromString("#FFDEDCDC"),0),
                          new GradientStop((Color)ColorConverter.ConvertFromString("#FF4D4D4D"),0.987),
                          new GradientStop((Color)ColorConverter.ConvertFromString("#FF7C7C7C"),0.496),
                      }
                  }
               });
                    
        public Brush PathColor
        {
            get { return (Brush)GetValue(PathColorProperty); }
            set { SetValue(PathColorProperty, value); }
        }

        /// <summary>
        /// Built as its own brush with the same points and stops as the PathColor default. The two
        /// defaults look the same but are separate instances, so replacing or changing one leaves
        /// the other untouched.
        /// </summary>
        public static readonly DependencyProperty CaptionBorderColorProperty =
           DependencyProperty.Register(
               "CaptionBorderColor",
               typeof(Brush),
               typeof(CustomTraderButton),
               new UIPropertyMetadata()
               {
                   DefaultValue =
                  new LinearGradientBrush(){
                      StartPoint = Point.Parse("0.5, 0"),
                      EndPoint = Point.Parse("0.5,1"),
                      GradientStops = new GradientStopCollection()
                      {
                          new GradientStop((Color)ColorConverter.ConvertFromString("#FFDEDCDC"),0),
                          new GradientStop((Color)ColorConverter.ConvertFromString("#FF4D4D4D"),0.987),
                          new GradientStop((Color)ColorConverter.ConvertFromString("#FF7C7C7C"),0.496),
                      }}
                  });
                    
        public Brush CaptionBorderColor
        {
            get { return (Brush)GetValue(CaptionBorderColorProperty); }
            set { SetValue(CaptionBorderColorProperty, value); }
        }

        /// <summary>
        /// Zero on every side, so no caption border is drawn by default whatever CaptionBorderColor
        /// holds.
        /// </summary>
        public static readonly DependencyProperty CaptionBorderThicknessProperty =
            DependencyProperty.Register(
                "CaptionBorderThickness",
                typeof(Thickness),
                typeof(CustomTraderButton),
                new UIPropertyMetadata()
                {
                    DefaultValue=
                    new Thickness(0,0,0,0)
                });

        public Thickness CaptionBorderThickness
        {
            get { return (Thickness)GetValue(CaptionBorderThicknessProperty); }
            set { SetValue(CaptionBorderThicknessProperty, value); }
        }

        /// <summary>
        /// NaN is WPF's marker for an unset size. A FrameworkElement Width bound to it sizes to its
        /// content, whereas 0 would make the element zero wide.
        /// </summary>
        public static readonly DependencyProperty CaptionWidthProperty =
         DependencyProperty.Register(
             "CaptionWidth",
             typeof(double),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                double.NaN
             });

        public double CaptionWidth
        {
            get { return (double)GetValue(CaptionWidthProperty); }
            set { SetValue(CaptionWidthProperty, value); }
        }

        /// <summary>
        /// Registered as int, while WPF font sizes are double. A binding to a FontSize converts 16
        /// to 16.0, but SetValue with 16.0 directly on this property throws, because the stored
        /// type must match.
        /// </summary>
        public static readonly DependencyProperty CaptionFontSizeProperty =
          DependencyProperty.Register(
              "CaptionFontSize",
              typeof(int),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 16
              });

        public int CaptionFontSize
        {
            get { return (int)GetValue(CaptionFontSizeProperty); }
            set { SetValue(CaptionFontSizeProperty, value); }
        }

        /// <summary>
        /// The default text is Sell. With no callback or coercion, null and empty strings are
        /// stored exactly as given.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
               DependencyProperty.Register(
                   "Caption",
                   typeof(string),
                   typeof(CustomTraderButton),
                   new UIPropertyMetadata()
                   {
                       DefaultValue =
                      "Sell"
                   });

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Defaults to Left 24, Top 0, Right 0, Bottom 43. The initializer names the sides out of
        /// constructor order, so it equals new Thickness(24, 0, 0, 43), since Thickness takes left,
        /// top, right, bottom.
        /// </summary>
        public static readonly DependencyProperty CaptionMarginProperty =
             DependencyProperty.Register(
                 "CaptionMargin",
                 typeof(Thickness),
                 typeof(CustomTraderButton),
                 new UIPropertyMetadata()
                 {
                     DefaultValue =
                    new Thickness(){Bottom = 43,
                    Left = 24,
                    Right = 0,
                    Top = 0
                    }
                 });

        public Thickness CaptionMargin
        {
            get { return (Thickness)GetValue(CaptionMarginProperty); }
            set { SetValue(CaptionMarginProperty, value); }
        }
        /// <summary>
        /// Visible by default; Hidden keeps the caption's layout space, Collapsed removes it.
        /// </summary>
        public static readonly DependencyProperty CaptionVisibilityProperty =
       DependencyProperty.Register(
           "CaptionVisibility",
           typeof(Visibility),
           typeof(CustomTraderButton),
           new UIPropertyMetadata()
           {
               DefaultValue =
              Visibility.Visible
           });

        public Visibility CaptionVisibility
        {
            get { return (Visibility)GetValue(CaptionVisibilityProperty); }
            set { SetValue(CaptionVisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to Left, so a bound caption starts from the left and is moved only by its
        /// margin.
        /// </summary>
        public static readonly DependencyProperty CaptionHorizontalAlignmentProperty =
          DependencyProperty.Register(
              "CaptionHorizontalAlignment",
              typeof(HorizontalAlignment),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 HorizontalAlignment.Left                 
              });

        public HorizontalAlignment CaptionHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(CaptionHorizontalAlignmentProperty); }
            set { SetValue(CaptionHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// Defaults to Top; with CaptionMargin's Top of 0, a bound caption sits at the top edge.
        /// </summary>
        public static readonly DependencyProperty CaptionVerticalAlignmentProperty =
        DependencyProperty.Register(
            "CaptionVerticalAlignment",
            typeof(VerticalAlignment),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               VerticalAlignment.Top
            });

        public VerticalAlignment CaptionVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(CaptionVerticalAlignmentProperty); }
            set { SetValue(CaptionVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// Brushes.White is a shared, frozen system brush, so it can be read from any thread and
        /// cannot be changed in place.
        /// </summary>
        public static readonly DependencyProperty CaptionForegroundProperty =
         DependencyProperty.Register(
             "CaptionForeground",
             typeof(Brush),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                Brushes.White
             });

        public Brush CaptionForeground
        {
            get { return (Brush)GetValue(CaptionForegroundProperty); }
            set { SetValue(CaptionForegroundProperty, value); }
        }

        /// <summary>
        /// The three text parts default to L1, L2 and L3 in turn; this one is L1.
        /// </summary>
        public static readonly DependencyProperty LessSignificantCaptionProperty =
          DependencyProperty.Register(
              "LessSignificantCaption",
              typeof(string),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 "L1"
              });

        public string LessSignificantCaption
        {
            get { return (string)GetValue(LessSignificantCaptionProperty); }
            set { SetValue(LessSignificantCaptionProperty, value); }
        }

        /// <summary>
        /// Visible by default, like the high significant part and the suffix.
        /// </summary>
        public static readonly DependencyProperty LessSignificantVisibilityProperty =
        DependencyProperty.Register(
            "LessSignificantVisibility",
            typeof(Visibility),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               Visibility.Visible
            });

        public Visibility LessSignificantVisibility
        {
            get { return (Visibility)GetValue(LessSignificantVisibilityProperty); }
            set { SetValue(LessSignificantVisibilityProperty, value); }
        }

        /// <summary>
        /// All three text parts default to FontWeights.Normal; a bold part needs its own setting.
        /// </summary>
        public static readonly DependencyProperty LessSignificantFontWeightProperty =
        DependencyProperty.Register(
            "LessSignificantFontWeight",
            typeof(FontWeight),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               FontWeights.Normal
            });

        public FontWeight LessSignificantFontWeight
        {
            get { return (FontWeight)GetValue(LessSignificantFontWeightProperty); }
            set { SetValue(LessSignificantFontWeightProperty, value); }
        }

        /// <summary>
        /// Defaults to Left 24, Top 25, Right 25, Bottom 43, the same as new Thickness(24, 25, 25,
        /// 43). Its left and bottom sides match the CaptionMargin defaults.
        /// </summary>
        public static readonly DependencyProperty LessSignificantMarginProperty =
        DependencyProperty.Register(
            "LessSignificantMargin",
            typeof(Thickness),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               new Thickness(){Bottom = 43,
               Left = 24,
               Right = 25,
               Top = 25
               }
            });

        public Thickness LessSignificantMargin
        {
            get { return (Thickness)GetValue(LessSignificantMarginProperty); }
            set { SetValue(LessSignificantMarginProperty, value); }
        }

        /// <summary>
        /// 12 is the smallest of the four default text sizes: caption 16, less significant 12, high
        /// significant 24, suffix 14.
        /// </summary>
        public static readonly DependencyProperty LessSignificantFontSizeProperty =
        DependencyProperty.Register(
            "LessSignificantFontSize",
            typeof(int),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               12
            });

        public int LessSignificantFontSize
        {
            get { return (int)GetValue(LessSignificantFontSizeProperty); }
            set { SetValue(LessSignificantFontSizeProperty, value); }
        }

        /// <summary>
        /// Defaults to Left; the horizontal and vertical alignments of all three text parts default
        /// to Left and Top.
        /// </summary>
        public static readonly DependencyProperty LessSignificantHorizontalAlignProperty =
         DependencyProperty.Register(
             "LessSignificantHorizontalAlign",
             typeof(HorizontalAlignment),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                HorizontalAlignment.Left
             });

        public HorizontalAlignment LessSignificantHorizontalAlign
        {
            get { return (HorizontalAlignment)GetValue(LessSignificantHorizontalAlignProperty); }
            set { SetValue(LessSignificantHorizontalAlignProperty, value); }
        }

        public static readonly DependencyProperty LessSignificantVerticalAlignProperty =
         DependencyProperty.Register(
             "LessSignificantVerticalAlign",
             typeof(VerticalAlignment),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                VerticalAlignment.Top
             });

        public VerticalAlignment LessSignificantVerticalAlign
        {
            get { return (VerticalAlignment)GetValue(LessSignificantVerticalAlignProperty); }
            set { SetValue(LessSignificantVerticalAlignProperty, value); }
        }

        /// <summary>
        /// Default text L2.
        /// </summary>
        public static readonly DependencyProperty HighSignificantCaptionProperty =
        DependencyProperty.Register(
            "HighSignificantCaption",
            typeof(string),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               "L2"
            });

        public string HighSignificantCaption
        {
            get { return (string)GetValue(HighSignificantCaptionProperty); }
            set { SetValue(HighSignificantCaptionProperty, value); }
        }

        /// <summary>
        /// Visible by default; no code here changes it.
        /// </summary>
        public static readonly DependencyProperty HighSignificantVisibilityProperty =
        DependencyProperty.Register(
            "HighSignificantVisibility",
            typeof(Visibility),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               Visibility.Visible
            });

        public Visibility HighSignificantVisibility
        {
            get { return (Visibility)GetValue(HighSignificantVisibilityProperty); }
            set { SetValue(HighSignificantVisibilityProperty, value); }
        }

        /// <summary>
        /// Normal by default, matching the other two text parts.
        /// </summary>
        public static readonly DependencyProperty HighSignificantFontWeightProperty =
          DependencyProperty.Register(
              "HighSignificantFontWeight",
              typeof(FontWeight),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 FontWeights.Normal
              });

        public FontWeight HighSignificantFontWeight
        {
            get { return (FontWeight)GetValue(HighSignificantFontWeightProperty); }
            set { SetValue(HighSignificantFontWeightProperty, value); }
        }

        /// <summary>
        /// Defaults to Left 30, Top 27, Right 0, Bottom 30, the same as new Thickness(30, 27, 0,
        /// 30). SuffixMargin has the same defaults apart from Left 60, giving the suffix 30 more
        /// units of left margin than this part.
        /// </summary>
        public static readonly DependencyProperty HighSignificantMarginProperty =
        DependencyProperty.Register(
            "HighSignificantMargin",
            typeof(Thickness),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               new Thickness(){
                   Bottom = 30,
                   Top = 27,
                   Left = 30,
                   Right = 0}
            });

        public Thickness HighSignificantMargin
        {
            get { return (Thickness)GetValue(HighSignificantMarginProperty); }
            set { SetValue(HighSignificantMarginProperty, value); }
        }

        /// <summary>
        /// At 24, this is the largest default text size, twice the less significant size of 12.
        /// </summary>
        public static readonly DependencyProperty HighSignificantFontSizeProperty =
         DependencyProperty.Register(
             "HighSignificantFontSize",
             typeof(int),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                24
             });

        public int HighSignificantFontSize
        {
            get { return (int)GetValue(HighSignificantFontSizeProperty); }
            set { SetValue(HighSignificantFontSizeProperty, value); }
        }

        /// <summary>
        /// Left by default, so with the left margin of 30 the text starts 30 units in from the left
        /// of its space.
        /// </summary>
        public static readonly DependencyProperty HighSignificantHorizontalAlignProperty =
        DependencyProperty.Register(
            "HighSignificantHorizontalAlign",
            typeof(HorizontalAlignment),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               HorizontalAlignment.Left
            });

        public HorizontalAlignment HighSignificantHorizontalAlign
        {
            get { return (HorizontalAlignment)GetValue(HighSignificantHorizontalAlignProperty); }
            set { SetValue(HighSignificantHorizontalAlignProperty, value); }
        }

        /// <summary>
        /// Top by default, so the Top margin of 27 decides how far down it starts.
        /// </summary>
        public static readonly DependencyProperty HighSignificantVerticalAlignProperty =
        DependencyProperty.Register(
            "HighSignificantVerticalAlign",
            typeof(VerticalAlignment),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               VerticalAlignment.Top
            });

        public VerticalAlignment HighSignificantVerticalAlign
        {
            get { return (VerticalAlignment)GetValue(HighSignificantVerticalAlignProperty); }
            set { SetValue(HighSignificantVerticalAlignProperty, value); }
        }

        /// <summary>
        /// Default text L3.
        /// </summary>
        public static readonly DependencyProperty SuffixCaptionProperty =
        DependencyProperty.Register(
            "SuffixCaption",
            typeof(string),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               "L3"
            });

        public string SuffixCaption
        {
            get { return (string)GetValue(SuffixCaptionProperty); }
            set { SetValue(SuffixCaptionProperty, value); }
        }

        /// <summary>
        /// Visible by default; Hidden keeps its layout space, Collapsed gives it up.
        /// </summary>
        public static readonly DependencyProperty SuffixVisibilityProperty =
          DependencyProperty.Register(
              "SuffixVisibility",
              typeof(Visibility),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 Visibility.Visible
              });

        public Visibility SuffixVisibility
        {
            get { return (Visibility)GetValue(SuffixVisibilityProperty); }
            set { SetValue(SuffixVisibilityProperty, value); }
        }

        /// <summary>
        /// Normal weight by default.
        /// </summary>
        public static readonly DependencyProperty SuffixFontWeightProperty =
        DependencyProperty.Register(
            "SuffixFontWeight",
            typeof(FontWeight),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               FontWeights.Normal
            });

        public FontWeight SuffixFontWeight
        {
            get { return (FontWeight)GetValue(SuffixFontWeightProperty); }
            set { SetValue(SuffixFontWeightProperty, value); }
        }

        /// <summary>
        /// Defaults to Left 60, Top 27, Right 0, Bottom 30, the same as new Thickness(60, 27, 0,
        /// 30); only Left differs from the HighSignificantMargin default.
        /// </summary>
        public static readonly DependencyProperty SuffixMarginProperty =
         DependencyProperty.Register(
             "SuffixMargin",
             typeof(Thickness),
             typeof(CustomTraderButton),
             new UIPropertyMetadata()
             {
                 DefaultValue =
                new Thickness(){Bottom = 30,
                Top = 27,
                Left = 60,
                Right = 0
                }
             });

        public Thickness SuffixMargin
        {
            get { return (Thickness)GetValue(SuffixMarginProperty); }
            set { SetValue(SuffixMarginProperty, value); }
        }

        /// <summary>
        /// Defaults to 14. Like the other font sizes it is typed int, so direct SetValue calls must
        /// pass an int.
        /// </summary>
        public static readonly DependencyProperty SuffixFontSizeProperty =
          DependencyProperty.Register(
              "SuffixFontSize",
              typeof(int),
              typeof(CustomTraderButton),
              new UIPropertyMetadata()
              {
                  DefaultValue =
                 14
              });

        public int SuffixFontSize
        {
            get { return (int)GetValue(SuffixFontSizeProperty); }
            set { SetValue(SuffixFontSizeProperty, value); }
        }

        /// <summary>
        /// Left by default, so the left margin of 60 decides the starting position.
        /// </summary>
        public static readonly DependencyProperty SuffixHorizontalAlignProperty =
        DependencyProperty.Register(
            "SuffixHorizontalAlign",
            typeof(HorizontalAlignment),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               HorizontalAlignment.Left
            });

        public HorizontalAlignment SuffixHorizontalAlign
        {
            get { return (HorizontalAlignment)GetValue(SuffixHorizontalAlignProperty); }
            set { SetValue(SuffixHorizontalAlignProperty, value); }
        }

        /// <summary>
        /// Top by default, sharing the Top margin of 27 with the high significant part.
        /// </summary>
        public static readonly DependencyProperty SuffixVerticalAlignProperty =
        DependencyProperty.Register(
            "SuffixVerticalAlign",
            typeof(VerticalAlignment),
            typeof(CustomTraderButton),
            new UIPropertyMetadata()
            {
                DefaultValue =
               VerticalAlignment.Top
            });
        
        /// <summary>
        /// As with every wrapper here, bindings and styles bypass this setter, so any logic tied to
        /// a change belongs in a metadata callback.
        /// </summary>
        public VerticalAlignment SuffixVerticalAlign
        {
            get { return (VerticalAlignment)GetValue(SuffixVerticalAlignProperty); }
            set { SetValue(SuffixVerticalAlignProperty, value); }
        }
        
        #endregion
    }
}
