using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// The bars (OHLC) of a symbol that the host provides to an algo script, oldest bar first;
    /// the last item (Count - 1) is the current bar.
    /// </summary>
    public interface IChartDataSeries : IDataSeries, IReadonlyCollection<IBarUpdate>
    {
    }
}
