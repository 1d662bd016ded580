/*
 * Shows a compact dealing-rate cell that grows while the mouse is over it. Entering sets the
 * height to 50, reveals the lots selector and gives Buy and Sell their expanded outlines with
 * captions. Leaving sets the height back to 26, hides the lots selector and the captions, and puts
 * the same rounded outline on both buttons. BuyButton and SellButton return the inner CustomButton
 * of each composite control, and loading only binds the data.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MelnoNor.Trading.DealingRates;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle4.xaml
    /// </summary>
    public partial class DealingRateCellStyle4 : DealingRateCell
    {
        public DealingRateCellStyle4()
        {
            // The shared dictionary is merged before InitializeComponent so the XAML can resolve
            // its resources from it.
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            InitializeComponent();
        }

        public override System.Windows.Controls.Button BuyButton
        {
            get
            {
                return Buy.CustomButton;
            }
        }

        public override Button SellButton
        {
            get
            {
                return Sell.CustomButton;
            }
        }
		
		/// <summary>
		/// No skin registration or embedded controls are set up for this style; loading only binds
		/// the data.
		/// </summary>
		protected override void OnLoaded()
		{
			InitializeBindings();
		}

        private void Cell_MouseEnter(object sender, MouseEventArgs e)
        {
            // The outlines are parsed from text on every enter and leave, so each hover builds new
            // geometry objects.
            Height = 50;
            Lots.Visibility = Visibility.Visible;
            Buy.PathData = Geometry.Parse(
@"M10.4999990463257,0.5L103.5,0.5 143.5,0.5C144.190322022338,0.499997615975246 144.864275537754,0.569937977009918 145.515350341797,0.703164458274841 145.840820253895,0.769767749237658 146.16055292213,0.852185291395954 146.473693847656,0.949580490589142 148.97858829017,1.72868613555075 151.061485250882,3.46630437084741 152.293060302734,5.73340451717377 152.90879766823,6.86698224094011 153.31178371432,8.13289206680764 153.448379516602,9.47755658626556 153.482497978531,9.8137268139868 153.5,10.1548188733806 153.5,10.4999994039536L153.5,43.4999994039536 153.5,87.4999994039536C153.5,93.0228494405746,149.022842407227,97.4999994039536,143.5,97.4999994039536L103.5,97.4999994039536C97.9771499633789,97.4999994039536,93.5,93.0228494405746,93.5,87.4999994039536L93.5,53.4999994039536 10.4999990463257,53.4999994039536C4.9771523475647,53.4999994039536,0.5,49.0228456258774,0.5,43.4999994039536L0.5,10.4999994039536C0.5,4.97715175151825,4.9771523475647,0.499999403953552,10.4999990463257,0.5z");
            Buy.CaptionVisibility = Visibility.Visible;
            
            // Sell gets its own expanded outline, which differs from Buy's, while the cell is
            // enlarged.
            Sell.PathData = Geometry.Parse(
@"M10.5000009536743,0.5L46.5,0.5 133.5,0.5C139.022842407227,0.500000774860382,143.5,4.97715312242508,143.5,10.5000007748604L143.5,42.5000007748604C143.5,48.0228469967842,139.022842407227,52.5000007748604,133.5,52.5000007748604L56.5,52.5000007748604 56.5,87.5000007748604C56.5,93.0228508114815,52.0228462219238,97.5000007748604,46.5,97.5000007748604L10.5000009536743,97.5000007748604C4.9771523475647,97.5000007748604,0.5,93.0228508114815,0.5,87.5000007748604L0.5,42.5000007748604 0.5,10.5000007748604C0.5,9.11930112803676 0.779821447722356,7.80394821433974 1.28584849834442,6.60754996538162 2.2979161284211,4.21476640663309 4.2147777000533,2.29790685507566 6.60754776000977,1.28585058450699 7.80390090896293,0.779836959468977 9.11923253305749,0.500006199091261 10.5000009536743,0.5z");

            Sell.CaptionVisibility = Visibility.Visible;
        }

        private void Cell_MouseLeave(object sender, MouseEventArgs e)
        {
            Height = 26;
            // Hidden rather than Collapsed keeps the lots selector's layout space reserved while
            // it is invisible, so the other elements keep their positions.
            Lots.Visibility = Visibility.Hidden;
            Sell.PathData = Geometry.Parse("M0.5,10.5C0.5,4.97715250169207,4.97715250169207,0.5,10.5,0.5L143.5,0.5C149.022847498308,0.5,153.5,4.97715250169207,153.5,10.5L153.5,42.5C153.5,48.0228474983079,149.022847498308,52.5,143.5,52.5L10.5,52.5C4.97715250169207,52.5,0.5,48.0228474983079,0.5,42.5z");

            Sell.CaptionVisibility = Visibility.Hidden;

            Buy.PathData = Geometry.Parse("M0.5,10.5C0.5,4.97715250169207,4.97715250169207,0.5,10.5,0.5L143.5,0.5C149.022847498308,0.5,153.5,4.97715250169207,153.5,10.5L153.5,42.5C153.5,48.0228474983079,149.022847498308,52.5,143.5,52.5L10.5,52.5C4.97715250169207,52.5,0.5,48.0228474983079,0.5,42.5z");
            Buy.CaptionVisibility = Visibility.Hidden;
        }
    }
}
