/*
 * A Unity button that switches its background sprite, tint and content offset between normal,
 * pressed and disabled looks as pointer events arrive. A click plays a sound and then raises
 * OnClick. Awake fills in missing references from the GameObject and its first child, and Start
 * applies the first look. Every pointer handler does nothing while _interactable is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using GameFramework;
using GameFramework.Sounds;

namespace TesingTemplate
{
    [ExecuteInEditMode]
    public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {

        [SerializeField] private Image Background;
        [SerializeField] private Transform Content;
        [Space]
        [SerializeField] private ButtonCustomizeData Normal;
        [SerializeField] private ButtonCustomizeData Pressed;
        [SerializeField] private ButtonCustomizeData Disabled;
        [Space]
        [GameSound]
        [SerializeField] private string SoundClick;
        [Space]
        public UnityEvent OnClick;

        [SerializeField] private bool _interactable = true;
        public bool interactable
        {
            get { return _interactable; }
            set
            {
                _interactable = value;
                // Going through the property, unlike writing the serialized field, also refreshes
                // the look at once.
                Set(value ? Normal : Disabled);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!_interactable) return;
            Set(Pressed);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!_interactable) return;
            // Release restores Normal whether or not the pointer is still over the button.
            Set(Normal);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable) return;
            // The sound plays before any OnClick listener runs.
            Game.Sound.Play(SoundClick);
            OnClick.Invoke();
        }


#region internal
        void Awake()
        {
            if (Background == null)
            {
                Background = GetComponent<Image>();
            }
            if (Content == null && transform.childCount > 0)
            {
                Content = transform.GetChild(0);
            }
            // Copying the Image's sprite into Normal lets Normal restore it after Pressed or
            // Disabled has swapped in another sprite.
            if (Background != null && Background.sprite != null && Normal != null && Normal.Background == null)
            {
                Normal.Background = Background.sprite;
            }
        }

        void Start()
        {
            Set(interactable ? Normal : Disabled);
        }

        void Set(ButtonCustomizeData data)
        {
            if (Background != null)
            {
                // A look without a sprite keeps the current one, but its colour is still applied.
                if (data.Background != null)
                {
                    Background.sprite = data.Background;
                }
                Background.color = data.Color;
            }
            if (Content != null)
            {
                Content.localPosition = data.ContentPosition;
            }

        }
    }
#endregion
}
