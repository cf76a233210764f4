// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Serialization): its attributes are plain
// markers; SerializedMonoBehaviour and SerializedScriptableObject are plain base classes.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Small }

    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute() { }
        public ButtonAttribute(string name) { }
        public ButtonAttribute(string name, ButtonSizes buttonSize) { }
    }

    public sealed class ReadOnlyAttribute : Attribute { }
    public sealed class DisableInPlayModeAttribute : Attribute { }
    public sealed class DisableInEditorModeAttribute : Attribute { }
    public sealed class HideInEditorModeAttribute : Attribute { }
    public sealed class TitleGroupAttribute : Attribute { public TitleGroupAttribute(string title) { } }
    public sealed class ShowIfAttribute : Attribute { public ShowIfAttribute(string condition, object optionalValue) { } }

    /// <summary>
    /// Odin's class serializes fields Unity cannot, such as dictionaries. This one adds nothing to
    /// MonoBehaviour.
    /// </summary>
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }
    public class SerializedScriptableObject : UnityEngine.ScriptableObject { }
}

namespace Sirenix.Serialization
{
    public sealed class OdinSerializeAttribute : Attribute { }
}
