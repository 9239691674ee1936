// Stand-in for Unity's UI package and its events: only the members this project calls. Events belong
// to their instance and are never copied by Instantiate.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke() => m_Calls.ToList().ForEach(p => p());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke(T0 arg0) => m_Calls.ToList().ForEach(p => p(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        // Sizes the image for the renderer; there is none here.
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        public ToggleGroup group;
        [SerializeField] private bool m_IsOn;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                // Only toggles under the group's own object and active in the hierarchy are
                // switched off in this stub. Unity's ToggleGroup acts on the toggles that register
                // with it, wherever they sit.
                if (value && group != null)
                {
                    foreach (var other in group.GetComponentsInChildren<Toggle>().Where(p => p != this && p.group == group))
                    {
                        other.isOn = false;
                    }
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public IEnumerable<Toggle> ActiveToggles() => GetComponentsInChildren<Toggle>().Where(p => p.group == this && p.isOn);
    }

    public class ScrollRect : MonoBehaviour
    {
        public Transform content;
    }
}
