// Replacement for the maker's Job helper: runs a coroutine on a hidden runner object, outside any view.
using System.Collections;
using UnityEngine;

public class Job
{
    static JobRunner _runner;

    readonly IEnumerator _routine;

    Job(IEnumerator routine)
    {
        _routine = routine;
    }

    public static Job make(IEnumerator routine, bool shouldStart = true)
    {
        var job = new Job(routine);
        if (shouldStart)
        {
            job.start();
        }
        return job;
    }

    public void start()
    {
        if (_runner == null)
        {
            _runner = new GameObject("JobManager").AddComponent<JobRunner>();
        }
        _runner.StartCoroutine(_routine);
    }

    class JobRunner : MonoBehaviour
    {
    }
}
