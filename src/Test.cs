/*
 * A test harness for a micro state machine. The MonoBehaviour creates a SomeTestClass, then on key
 * B calls SetStateAsync with state_run and on key A calls it with state_idlo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
    private SomeTestClass test;

    private void Start()
    {
        test = new SomeTestClass();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            test.SetStateAsync(test.state_run);
        }

        if (Input.GetKeyDown(KeyCode.A)) 
        {
            test.SetStateAsync(test.state_idlo);
        }
    }
}

/// <summary>
/// Creates one instance of each state up front, each holding this object as Owner, so switching
/// reuses the same instances.
/// </summary>
public class SomeTestClass : IMicroState<SomeTestClass>
{
    public readonly State_Idlo state_idlo;
    public readonly State_Run state_run;

    public SomeTestClass() 
    {
        state_idlo = new State_Idlo(this);
        state_run = new State_Run(this);
    }

    public MicroState<SomeTestClass> CurState { get; set; }

    public class State_Idlo : MicroState<SomeTestClass>
    {
        public State_Idlo(SomeTestClass test)
        {
            Owner = test;
        }

        /// <summary>
        /// Logs on entry, waits three seconds, then logs the end; State_Run follows the same
        /// pattern.
        /// </summary>
        public override IEnumerator EnterState()
        {
            Debug.Log($"EnterState State_Idlo");
            yield return new WaitForSeconds(3f);

            Debug.Log($"State_Idlo end");

        }
    }

    public class State_Run : MicroState<SomeTestClass>
    {
        public State_Run(SomeTestClass test)
        {
            Owner = test;
        }

        public override IEnumerator EnterState()
        {
            Debug.Log($"EnterState State_Run");
            yield return new WaitForSeconds(3f);

            Debug.Log($"State_Run end");

        }
    }

}
