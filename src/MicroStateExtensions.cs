/*
 * Switches an owner's current state. SetState runs EnterState as a coroutine on a MonoBehaviour
 * owner, while SetStateAsync runs it as a Task for any owner.
 */
using UnityEngine;

public static class MicroStateExtensions
{
    public static void SetState<T>(this T owner, MicroState<T> state) where T : MonoBehaviour, IMicroState<T>
	{
		if (owner.CurState == state)
			return;

		if (owner.CurState != null)
		{
			// StopAllCoroutines halts every coroutine on the owner, not just the old state's
			// EnterState, before ExitState runs.
			owner.StopAllCoroutines();
			owner.CurState.ExitState(); // 退出状态。。
		}

		// 更新状态。。
		owner.CurState = state;

		// 进入新状态。
		owner.StartCoroutine(owner.CurState.EnterState());
	}

    public static void SetStateAsync<T>(this T owner, MicroState<T> state) where T : IMicroState<T>
    {
        // Unlike SetState, this path neither calls ExitState nor stops coroutines; the entered
        // Task is stored on the new state.
        if (owner.CurState == state)
            return;

        // 更新状态。。
        owner.CurState = state;

        // 进入新状态。
        owner.CurState.curTask = owner.CurState.EnterStateAsync();
    }
}
