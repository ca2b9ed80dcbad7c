/*
 * The base for a state bound to an owner of type T. Subclasses override the EnterState coroutine,
 * UpdateState, the 2D physics hooks and ExitState, which are all empty by default. EnterStateAsync
 * awaits the same enumerator, which needs a GetAwaiter extension for IEnumerator in scope, and
 * SetStateAsync keeps the resulting task in curTask.
 */
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

public abstract class MicroState<T>
{
    public Task curTask;

    public T Owner { get; protected set; }

    public virtual IEnumerator EnterState()
    {
        yield return null;
    }

    /// <summary>
    /// 进入状态 <para/>
    /// 异步执行
    /// </summary>
    public async Task EnterStateAsync()
    {
        await EnterState();
    }

    public virtual void UpdateState()
    {
    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D other, System.Action callback)
    {
    }

    public virtual void ExitState()
    {
    }
}
