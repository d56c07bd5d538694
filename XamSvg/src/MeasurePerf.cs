/*
 * Times a scope for trace logging. Construction starts a stopwatch, and Dispose stops it and logs
 * the elapsed milliseconds with the tag and an instance number, which suits a using block.
 */
using System;
using System.Diagnostics;
using XamSvg.Platform;
using XamSvg.Shared;

namespace XamSvg
{
    internal sealed class MeasurePerf : IDisposable
    {
        private readonly ILogger logger = LoggerImpl.Instance;

        private readonly Stopwatch sw = new Stopwatch();
        private readonly int id = lastId++;
        private static int lastId = 1;
        private string tag;

        public MeasurePerf(string tag)
        {
            this.tag = tag;
            sw.Start();
        }

        public void Dispose()
        {
            sw.Stop();
            logger.Trace(() => $"Timer{id} ({tag}) elapsed: {sw.ElapsedMilliseconds}ms");
        }
    }
}
