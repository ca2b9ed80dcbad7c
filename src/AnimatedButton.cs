/*
 * A button that acts on pointer down rather than on release. A left-button press on an active,
 * interactable instance fires the Animator's "Pressed" trigger, then raises onClick 0.1 seconds
 * later through a delayed Invoke. The Animator is fetched once in Start, and listeners live in a
 * serialized UnityEvent so they can be set in the inspector.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class AnimatedButton : UIBehaviour, IPointerDownHandler {

    private Animator m_animator;

    [SerializeField]
    private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    public bool interactable = true;

    public AnimatedButton()
    { }

    protected override void Start()
    {
        base.Start();
        m_animator = GetComponent<Animator>();
    }

    public ButtonClickedEvent onClick
    {
        get { return m_OnClick; }
        set { m_OnClick = value; }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        // interactable is checked only here, at press time; the delayed invoke does not check it
        // again.
        if (!interactable)
            return;

        Press();
    }

    private void Press()
    {
        if (!IsActive())
            return;

        m_animator.SetTrigger("Pressed");
        // Invoke finds the method by its name string, so renaming InvokeOnClickAction silently
        // stops the click with no compile error; listeners run 0.1 s after the trigger is set.
        Invoke("InvokeOnClickAction", 0.1f);
    }
    void InvokeOnClickAction()
    {
        m_OnClick.Invoke();
    }



    /// <summary>
    /// Function definition for a button click event.
    /// </summary>
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    { }

}
