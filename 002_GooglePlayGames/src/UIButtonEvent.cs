/*
 * Turns a button click into a named HF.GE event. The click starts the Pressed animation unless
 * that state is already playing, then raises eventName 0.1 s later with this component as its
 * argument.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button), typeof(Animator))]
public class UIButtonEvent : MonoBehaviour
{
    public string eventName = string.Empty;

    Button _button = null;
    Animator _animator = null;

    void Start()
    {
        _button = GetComponent<Button>();
        _animator = GetComponent<Animator>();

        _button.onClick.AddListener(OnClick);
    }

    void OnTouch()
    {
        HF.GE.RaiseEvent(eventName, this);
    }

    void OnClick()
    {
        if(!_animator.GetCurrentAnimatorStateInfo(0).IsName("Pressed"))
        {
            _animator.SetTrigger("Pressed");
        }

        Invoke("OnTouch", 0.1f);
    }
}
