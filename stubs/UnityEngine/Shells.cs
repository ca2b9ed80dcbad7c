// Stand-in for Unity (UnityEngine, UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI): empty shells of the types that the
// compiled UniRx sources name. Nothing in the game calls into them.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct Vector4 { public float x, y, z, w; }
    public struct Rect { public float x, y, width, height; }
    public struct Bounds { public Vector3 center, extents; }
    public struct Color32 { public byte r, g, b, a; }
    public class WWW { }
    public class AsyncOperation : YieldInstruction { }
    public struct AnimatorStateInfo { }
    public class Collider : Component { }
    public class Collision { }
    public class Joint2D : Behaviour { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public class UnityEvent<T0, T1>
    {
        /// <summary>
        /// Listeners are discarded here and the class has no Invoke, whereas Unity stores listeners
        /// and calls them when the event fires.
        /// </summary>
        public void AddListener(UnityAction<T0, T1> call) { }
        public void RemoveListener(UnityAction<T0, T1> call) { }
    }

    public class UnityEvent<T0, T1, T2>
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { }
    }

    public class UnityEvent<T0, T1, T2, T3>
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) { }
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class AxisEventData : BaseEventData { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        /// <summary>
        /// These are plain fields here, so setting isOn or a Slider's value raises no
        /// onValueChanged, unlike Unity's properties, which invoke it.
        /// </summary>
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }

    public class Slider : Selectable
    {
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 normalizedPosition;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
    }
}
