/*
 * Runs each [AppFact] test in a separate dotnet process instead of inside the test runner. The
 * discoverer turns every marked method into an AppTestCase, whose case runner swaps in
 * ProcessRunner; that runner starts the child with the test assembly, the test class's
 * assembly-qualified name and the method name. AppTestProcess.Main reads the last two as iArgs[0]
 * and iArgs[1], creates the class, calls the method and reports through its exit code and console
 * output. Back in the parent, a non-zero exit fails the test with everything the child printed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests
{
    /// <summary>
    /// A test that starts the app: it runs in a process of its own, as Android gives every app start a
    /// fresh process (the app keeps its state in statics).
    /// </summary>
    [XunitTestCaseDiscoverer("Tests.AppFactDiscoverer", "Tests")]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AppFactAttribute : FactAttribute
    {
    }

    /// <summary>
    /// Yields exactly one AppTestCase per marked method, keeping the display settings the discovery
    /// options carry.
    /// </summary>
    public sealed class AppFactDiscoverer : IXunitTestCaseDiscoverer
    {
        private readonly IMessageSink mclsSink;

        public AppFactDiscoverer(IMessageSink iSink) => mclsSink = iSink;

        public IEnumerable<IXunitTestCase> Discover(ITestFrameworkDiscoveryOptions iOptions, ITestMethod iMethod, IAttributeInfo iAttribute)
        {
            yield return new AppTestCase(mclsSink, iOptions.MethodDisplayOrDefault(), iOptions.MethodDisplayOptionsOrDefault(), iMethod);
        }
    }

    public sealed class AppTestCase : XunitTestCase
    {
        [Obsolete("For deserialization only")]
        public AppTestCase()
        {
        }

        public AppTestCase(IMessageSink iSink, TestMethodDisplay iDisplay, TestMethodDisplayOptions iOptions, ITestMethod iMethod)
            : base(iSink, iDisplay, iOptions, iMethod)
        {
        }

        /// <summary>
        /// The only change from a plain xUnit case: the runner built here creates a ProcessRunner,
        /// so invocation moves into the child.
        /// </summary>
        public override Task<RunSummary> RunAsync(IMessageSink iDiagnostics, IMessageBus iBus, object[] iConstructorArguments, ExceptionAggregator iAggregator, CancellationTokenSource iCancellation)
            => new CaseRunner(this, DisplayName, SkipReason, iConstructorArguments, TestMethodArguments, iBus, iAggregator, iCancellation).RunAsync();

        private sealed class CaseRunner : XunitTestCaseRunner
        {
            public CaseRunner(IXunitTestCase iCase, string iName, string iSkip, object[] iCtorArgs, object[] iArgs, IMessageBus iBus, ExceptionAggregator iAggregator, CancellationTokenSource iCancellation)
                : base(iCase, iName, iSkip, iCtorArgs, iArgs, iBus, iAggregator, iCancellation)
            {
            }

            protected override XunitTestRunner CreateTestRunner(ITest iTest, IMessageBus iBus, Type iClass, object[] iCtorArgs, MethodInfo iMethod, object[] iArgs, string iSkip, IReadOnlyList<BeforeAfterTestAttribute> iBeforeAfter, ExceptionAggregator iAggregator, CancellationTokenSource iCancellation)
                => new ProcessRunner(iTest, iBus, iClass, iCtorArgs, iMethod, iArgs, iSkip, iBeforeAfter, iAggregator, iCancellation);
        }

        private sealed class ProcessRunner : XunitTestRunner
        {
            public ProcessRunner(ITest iTest, IMessageBus iBus, Type iClass, object[] iCtorArgs, MethodInfo iMethod, object[] iArgs, string iSkip, IReadOnlyList<BeforeAfterTestAttribute> iBeforeAfter, ExceptionAggregator iAggregator, CancellationTokenSource iCancellation)
                : base(iTest, iBus, iClass, iCtorArgs, iMethod, iArgs, iSkip, iBeforeAfter, iAggregator, iCancellation)
            {
            }

            /// <summary>
            /// Replaces the in-process call. The test class is instantiated in the child, not here,
            /// and the child's output becomes the test's output.
            /// </summary>
            protected override async Task<Tuple<decimal, string>> InvokeTestAsync(ExceptionAggregator iAggregator)
            {
                Stopwatch clsWatch = Stopwatch.StartNew();
                // Redirecting the streams needs UseShellExecute off.
                ProcessStartInfo clsStart = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
                // The order matters: dotnet runs the assembly, and AppTestProcess.Main reads the
                // next two arguments as the type and method names.
                foreach (string strArg in new[] { typeof(AppFactAttribute).Assembly.Location, TestClass.AssemblyQualifiedName, TestMethod.Name })
                {
                    clsStart.ArgumentList.Add(strArg);
                }
                using (Process clsChild = Process.Start(clsStart))
                {
                    // Both reads start before the wait, so a child that fills either pipe is never
                    // blocked while the parent waits for its exit.
                    Task<string> tskOut = clsChild.StandardOutput.ReadToEndAsync();
                    Task<string> tskErr = clsChild.StandardError.ReadToEndAsync();
                    await clsChild.WaitForExitAsync();
                    // Standard output comes first, and a failing child writes its exception there.
                    string strOutput = await tskOut + await tskErr;
                    // Exit code 1 from AppTestProcess, or any other non-zero code such as a crash,
                    // becomes a failure whose message is the combined output.
                    if (clsChild.ExitCode != 0)
                    {
                        iAggregator.Add(new XunitException(strOutput));
                    }
                    // The reported time includes process start-up, not just the test body.
                    return Tuple.Create((decimal)clsWatch.Elapsed.TotalSeconds, strOutput);
                }
            }
        }
    }

    /// <summary>The child process of an [AppFact]: runs the one test method it is given.</summary>
    public static class AppTestProcess
    {
        public static int Main(string[] iArgs)
        {
            object objTest = null;
            try
            {
                // With throwOnError true, an unknown type name throws and ends in exit code 1
                // rather than a null type.
                Type clsType = Type.GetType(iArgs[0], true);
                // Needs a public parameterless constructor on the test class.
                objTest = Activator.CreateInstance(clsType);
                clsType.GetMethod(iArgs[1]).Invoke(objTest, null);
                return 0;
            }
            catch (Exception exc)
            {
                // Reflection wraps the test's own exception in TargetInvocationException. Printing
                // the inner one shows the assertion that actually failed.
                Console.WriteLine((exc is TargetInvocationException && exc.InnerException != null ? exc.InnerException : exc).ToString());
                return 1;
            }
            finally
            {
                (objTest as IDisposable)?.Dispose();
            }
        }
    }
}
