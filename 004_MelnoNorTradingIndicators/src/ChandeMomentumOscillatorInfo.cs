/*
 * Exposes one Chande momentum oscillator calculation through IChandeMomentumOscillator. Period and
 * MainSeries come from the base class, and Result returns the series assigned to CMOOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class ChandeMomentumOscillatorInfo : IndicatorCalculationInfoBase, IChandeMomentumOscillator
    {
        IIndicatorDataSeries cmo;
        /// <summary>
        /// Tagged as the output named CMO. It stays null until a caller assigns it.
        /// </summary>
        [OutputParameter("CMO")]
        public IIndicatorDataSeries CMOOutputSeries
        {
            set
            {
                cmo = value;
            }
            get
            {
                return cmo;
            }
        }

        /// <summary>
        /// Created with the instance and exposed only through a getter.
        /// </summary>
        readonly IndicatorInputSeries cmoInputSeries = new IndicatorInputSeries();

        public IndicatorInputSeries CMOInputSeries
        {
            get { return cmoInputSeries; }
        }

        int IChandeMomentumOscillator.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IChandeMomentumOscillator.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IChandeMomentumOscillator.Result
        {
            get { return CMOOutputSeries; }
        }
    }
}
