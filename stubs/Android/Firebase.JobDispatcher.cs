// Stand-in for Firebase.JobDispatcher as far as this app calls it. Schedule records the job
// (HeadlessAndroid.Jobs.Scheduled); nothing runs by itself: a device program or test runs the due
// jobs with HeadlessAndroid.Jobs.RunDueAsync, which creates the job's service and calls OnRunJob
// with the extras on a worker thread, as SimpleJobService does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Firebase.JobDispatcher
{
    public interface IJobParameters
    {
        string Tag { get; }

        Bundle Extras { get; }
    }

    public abstract class JobService : Android.App.Service
    {
        public override IBinder OnBind(Intent intent) => null;

        public abstract bool OnStartJob(IJobParameters job);

        public abstract bool OnStopJob(IJobParameters job);

        /// <summary>The job has ended; with needsReschedule it runs again later.</summary>
        public void JobFinished(IJobParameters job, bool needsReschedule) => HeadlessAndroid.Jobs.Finished(job, needsReschedule);
    }

    public abstract class SimpleJobService : JobService
    {
        public override bool OnStartJob(IJobParameters job) => true;

        public override bool OnStopJob(IJobParameters job) => false;

        public abstract int OnRunJob(IJobParameters job);
    }

    public class JobTrigger
    {
        internal JobTrigger(int windowStart, int windowEnd)
        {
            WindowStart = windowStart;
            WindowEnd = windowEnd;
        }

        /// <summary>Seconds after scheduling.</summary>
        public int WindowStart { get; }

        public int WindowEnd { get; }
    }

    public static class Trigger
    {
        public static JobTrigger Now { get; } = new JobTrigger(0, 0);

        public static JobTrigger ExecutionWindow(int windowStart, int windowEnd) => new JobTrigger(windowStart, windowEnd);
    }

    public static class Lifetime
    {
        public const int UntilNextBoot = 1;
        public const int Forever = 2;
    }

    public class RetryStrategy
    {
        RetryStrategy(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static RetryStrategy DefaultExponential { get; } = new RetryStrategy("exponential");

        public static RetryStrategy DefaultLinear { get; } = new RetryStrategy("linear");
    }

    public class Job : Java.Lang.Object, IJobParameters
    {
        internal Job(Builder b)
        {
            Tag = b.JobTag;
            ServiceType = b.JobServiceType;
            Extras = b.JobExtras ?? new Bundle();
            Trigger = b.JobTrigger ?? Firebase.JobDispatcher.Trigger.Now;
            Lifetime = b.JobLifetime;
            ReplaceCurrent = b.JobReplaceCurrent;
            RetryStrategy = b.JobRetryStrategy ?? RetryStrategy.DefaultExponential;
            Recurring = b.JobRecurring;
        }

        public string Tag { get; }
        public Type ServiceType { get; }
        public Bundle Extras { get; }
        public JobTrigger Trigger { get; }
        public int Lifetime { get; }
        public bool ReplaceCurrent { get; }
        public RetryStrategy RetryStrategy { get; }
        public bool Recurring { get; }

        public class Builder : Java.Lang.Object
        {
            internal string JobTag;
            internal Type JobServiceType;
            internal Bundle JobExtras;
            internal JobTrigger JobTrigger;
            internal int JobLifetime = Firebase.JobDispatcher.Lifetime.UntilNextBoot;
            internal bool JobReplaceCurrent;
            internal RetryStrategy JobRetryStrategy;
            internal bool JobRecurring;

            internal Builder()
            {
            }

            public Builder SetService<T>(string tag) where T : JobService
            {
                JobServiceType = typeof(T);
                JobTag = tag;
                return this;
            }

            public Builder SetExtras(Bundle extras)
            {
                JobExtras = extras;
                return this;
            }

            public Builder SetTrigger(JobTrigger trigger)
            {
                JobTrigger = trigger;
                return this;
            }

            public Builder SetLifetime(int lifetime)
            {
                JobLifetime = lifetime;
                return this;
            }

            public Builder SetReplaceCurrent(bool replace)
            {
                JobReplaceCurrent = replace;
                return this;
            }

            public Builder SetRetryStrategy(RetryStrategy retryStrategy)
            {
                JobRetryStrategy = retryStrategy;
                return this;
            }

            public Builder SetRecurring(bool recurring)
            {
                JobRecurring = recurring;
                return this;
            }

            public Job Build()
            {
                // A missing service or tag throws InvalidOperationException here; the library's
                // builder reports an invalid job with its own validation exception instead.
                if (JobServiceType == null || string.IsNullOrEmpty(JobTag)) throw new InvalidOperationException("A job needs a service and a tag.");
                return new Job(this);
            }
        }
    }

    public class FirebaseJobDispatcher : Java.Lang.Object
    {
        public const int ScheduleResultSuccess = 0;
        public const int CancelResultSuccess = 0;

        internal FirebaseJobDispatcher()
        {
        }

        public Job.Builder NewJobBuilder() => new Job.Builder();

        public int Schedule(Job job)
        {
            // Success is always reported in this stub, while the library's Schedule can return
            // other result codes, for example when no driver is available.
            HeadlessAndroid.Jobs.Schedule(job);
            return ScheduleResultSuccess;
        }

        public int Cancel(string tag)
        {
            HeadlessAndroid.Jobs.Cancel(tag);
            return CancelResultSuccess;
        }
    }

    public static class FirebaseJobDispatcherHelpers
    {
        public static FirebaseJobDispatcher CreateJobDispatcher(this Context context) => new FirebaseJobDispatcher();
    }
}

namespace HeadlessAndroid
{
    /// <summary>The scheduled jobs of Firebase.JobDispatcher.</summary>
    public static class Jobs
    {
        public sealed class ScheduledJob
        {
            internal ScheduledJob(Firebase.JobDispatcher.Job job, DateTime scheduledUtc)
            {
                Job = job;
                ScheduledUtc = scheduledUtc;
            }

            public Firebase.JobDispatcher.Job Job { get; }

            public DateTime ScheduledUtc { get; internal set; }

            /// <summary>The start of the job's execution window.</summary>
            public DateTime DueUtc => ScheduledUtc.AddSeconds(Job.Trigger.WindowStart);

            /// <summary>What OnRunJob returned, each time it ran.</summary>
            public List<int> Results { get; } = new List<int>();
        }

        static readonly List<ScheduledJob> mlstJobs = new List<ScheduledJob>();
        static readonly HashSet<Firebase.JobDispatcher.IJobParameters> mlstReschedule = new HashSet<Firebase.JobDispatcher.IJobParameters>();

        /// <summary>The jobs waiting to run.</summary>
        public static IReadOnlyList<ScheduledJob> Scheduled
        {
            get
            {
                lock (mlstJobs) return mlstJobs.ToList();
            }
        }

        /// <summary>Every job the app scheduled, in order.</summary>
        public static List<Firebase.JobDispatcher.Job> History { get; } = new List<Firebase.JobDispatcher.Job>();

        internal static void Schedule(Firebase.JobDispatcher.Job job)
        {
            lock (mlstJobs)
            {
                History.Add(job);
                if (mlstJobs.Any(j => j.Job.Tag == job.Tag))
                {
                    if (!job.ReplaceCurrent) return;
                    mlstJobs.RemoveAll(j => j.Job.Tag == job.Tag);
                }
                mlstJobs.Add(new ScheduledJob(job, DateTime.UtcNow));
            }
        }

        internal static void Cancel(string tag)
        {
            lock (mlstJobs) mlstJobs.RemoveAll(j => tag == null || j.Job.Tag == tag);
        }

        internal static void Finished(Firebase.JobDispatcher.IJobParameters job, bool needsReschedule)
        {
            if (!needsReschedule) return;
            lock (mlstJobs) mlstReschedule.Add(job);
        }

        /// <summary>Runs the jobs whose window has started (by now plus iLater): for each, the job's
        /// service is created (OnCreate) and OnRunJob gets the job's extras on a worker thread, then the
        /// service is destroyed. A recurring job, or one finished with needsReschedule, stays scheduled.
        /// Keep the main loop pumped while awaiting: the job may post to it.</summary>
        public static async Task<int> RunDueAsync(TimeSpan iLater = default)
        {
            var now = DateTime.UtcNow + iLater;
            List<ScheduledJob> due;
            lock (mlstJobs) due = mlstJobs.Where(j => j.DueUtc <= now).ToList();
            foreach (var scheduled in due)
            {
                var job = scheduled.Job;
                Firebase.JobDispatcher.SimpleJobService service = null;
                Host.Loop.Invoke(() =>
                {
                    service = (Firebase.JobDispatcher.SimpleJobService)System.Activator.CreateInstance(job.ServiceType, true);
                    service.Attach(Host.ApplicationContext);
                    service.OnCreate();
                    service.OnStartJob(job);
                });
                int result = await Task.Run(() => service.OnRunJob(job)).ConfigureAwait(false);
                Host.Loop.Invoke(service.OnDestroy);
                lock (mlstJobs)
                {
                    scheduled.Results.Add(result);
                    // Only Recurring or a JobFinished call with needsReschedule keeps the job
                    // here; the library's SimpleJobService also asks for a reschedule when
                    // OnRunJob returns its retry result.
                    bool again = job.Recurring || mlstReschedule.Remove(job);
                    // A kept job is due again its window start after this run, with no back-off
                    // from the retry strategy and no regard to lifetime or window end, all of
                    // which the library's scheduling honours.
                    if (again) scheduled.ScheduledUtc = now;
                    else mlstJobs.Remove(scheduled);
                }
            }
            return due.Count;
        }
    }
}
