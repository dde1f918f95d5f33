// ProfilerSample: named timing sections (Begin/End nest); totals are kept per name.
using System.Collections.Generic;
using System.Diagnostics;

public static class ProfilerSample
{
    /// <summary>
    /// Open sections as name and start tick; EndSample closes the most recently begun one, so
    /// nested sections must end in reverse order, and an EndSample with none open does nothing.
    /// </summary>
    private static Stack<KeyValuePair<string, long>> _stack = new Stack<KeyValuePair<string, long>>();
    private static Stopwatch _clock = Stopwatch.StartNew();

    // Total milliseconds and call count of each section.
    public static Dictionary<string, double> TotalMs = new Dictionary<string, double>();
    public static Dictionary<string, int> Count = new Dictionary<string, int>();

    public static void BeginSample(string name)
    {
        _stack.Push(new KeyValuePair<string, long>(name, _clock.ElapsedTicks));
    }

    public static void EndSample()
    {
        if (_stack.Count == 0) return;
        KeyValuePair<string, long> begin = _stack.Pop();
        // Ticks become milliseconds: 5,000 ticks at a frequency of 10,000,000 per second give 0.5
        // ms.
        double ms = (_clock.ElapsedTicks - begin.Value) * 1000.0 / Stopwatch.Frequency;
        double total;
        int n;
        // The first sample of a name finds no entries and starts from a total of 0 and a count of
        // 0.
        TotalMs.TryGetValue(begin.Key, out total);
        Count.TryGetValue(begin.Key, out n);
        TotalMs[begin.Key] = total + ms;
        Count[begin.Key] = n + 1;
    }
}
