/*
 * Runs every enabled indicator twice over the same generated series: once over 160 bars in one
 * pass, and once over 120 bars that are then extended by 40 and recalculated. Any indicator whose
 * outputs are all empty, hold NaN, differ in length or differ beyond a relative tolerance is
 * reported by name, and exceptions are caught per indicator, so one assertion lists every failure.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API.Indicators;
using Xunit;

namespace MelbeLor.Tests
{
    public class AllIndicatorsTests
    {
        [Fact]
        public void EveryEnabledIndicatorComputesAndASecondPassAppendsOnlyTheNewBars()
        {
            var types = Harness.Enabled().ToList();
            Assert.Equal(79, types.Count); // the 78 of the first commit and GatorOscillator
            var failures = types.Select(type =>
            {
                try
                {
                    var full = Harness.Create(type, Bars.Make(160));
                    full.Calculate();
                    var bars = Bars.Make(120);
                    var stepped = Harness.Create(type, bars);
                    stepped.Calculate();
                    double close = bars[119].ClosePrice;
                    // Bars.Add carries close forward as the next open and computes each close from
                    // i alone, so starting from bar 119's close makes bars 120 to 159 equal to
                    // those of the 160-bar series.
                    for (int i = 120; i < 160; i++) bars.Add(ref close, i);
                    stepped.Calculate();
                    var expected = Harness.Outputs(full);
                    var actual = Harness.Outputs(stepped);
                    if (expected.Values.All(v => v.Length == 0)) return type.Name + ": no values";
                    foreach (var output in expected)
                    {
                        if (output.Value.Any(double.IsNaN)) return type.Name + "." + output.Key + ": NaN";
                        if (output.Value.Length != actual[output.Key].Length) return type.Name + "." + output.Key + ": " + output.Value.Length + " vs " + actual[output.Key].Length;
                        // The tolerance grows with the value: a value of 100 may differ by about
                        // 1.01e-7, a value of 0 by 1e-9.
                        for (int i = 0; i < output.Value.Length; i++)
                            if (Math.Abs(output.Value[i] - actual[output.Key][i]) > 1e-9 * (1 + Math.Abs(output.Value[i])))
                                return type.Name + "." + output.Key + "[" + i + "]: " + output.Value[i] + " vs " + actual[output.Key][i];
                    }
                    return null;
                }
                catch (Exception e)
                {
                    return type.Name + ": " + e.GetType().Name + " " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault();
                }
            }).Where(x => x != null).ToList();
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }
    }
}
