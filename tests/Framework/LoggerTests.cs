/*
 * Checks the logger HF.LG, whose info, warning, error and assert levels each write only while
 * their switch is on. Each test starts and ends with all four switches off, and LogAll writes one
 * message of each level plus an assert that holds, returning the text FrameworkFixture.Err
 * captured meanwhile.
 */
using System;
using Xunit;

namespace Tests.Framework
{
    public class LoggerTests : IDisposable
    {
        public LoggerTests() { Switch(false); }
        public void Dispose() { Switch(false); }

        static void Switch(bool on)
        {
            HF.LG.EnableLogInfo = HF.LG.EnableLogWarning = HF.LG.EnableLogError = HF.LG.EnableLogAssert = on;
        }

        static string LogAll()
        {
            return FrameworkFixture.Err(() =>
            {
                HF.LG.I("Level: {0}", 3);
                HF.LG.W("low");
                HF.LG.E("bad {0}", "x");
                // A true condition must write nothing, so never may not appear in the log.
                HF.LG.A(true, "never");
                HF.LG.A(false, "failed {0}", 2);
            });
        }

        [Fact]
        public void EachLevelWritesOnlyWhileSwitchedOn()
        {
            Assert.Equal("", LogAll());
            Switch(true);
            var log = LogAll();
            Assert.Contains("INFO : Level: 3", log);
            Assert.Contains("WARNING: low", log);
            Assert.Contains("ERROR: bad x", log);
            Assert.Contains("ASSERT: failed 2", log);
            Assert.DoesNotContain("never", log);
            // Text with braces and no arguments is expected to come out as is, not be read as a
            // format string.
            Assert.Contains("INFO : {\"level\": 3}", FrameworkFixture.Err(() => HF.LG.I("{\"level\": 3}")));
            HF.LG.EnableLogWarning = false;
            Assert.DoesNotContain("WARNING", LogAll());
        }

        [Fact]
        public void FailedAssertCanPause()
        {
            HF.LG.EnableLogAssert = true;
            // The extra true asks the failed assert to pause, which shows as Break in the captured
            // text.
            var log = FrameworkFixture.Err(() => HF.LG.A(false, true, "stop"));
            Assert.Contains("ASSERT: stop", log);
            Assert.Contains("Break", log);
            // A failed assert with no message writes FAIL.
            Assert.Contains("ASSERT: FAIL", FrameworkFixture.Err(() => HF.LG.A(false)));
        }
    }
}
