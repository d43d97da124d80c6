/*
 * Prints the content of every active scene object's Text, TextMesh, InputField or Toggle whose
 * content differs from what it last printed, one line per component as the object name, a colon
 * and a space, then the content. The dictionary keeps the last printed content of each component
 * across calls, so each call reports only changes since the previous one. Content turns a
 * component into its text, or into "on" or "off" for a toggle, and into null for any other kind,
 * which is then skipped.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor.Player
{
    /// <summary>
    /// The screen: after a frame, each active Text, TextMesh, InputField and Toggle whose content
    /// changed, as `object name: content`.
    /// </summary>
    public class Screen
    {
        /// <summary>
        /// Entries are added or overwritten but never removed.
        /// </summary>
        private readonly Dictionary<Component, string> shown_ = new Dictionary<Component, string>();
        private readonly TextWriter output_;

        public Screen(TextWriter output)
        {
            output_ = output;
        }

        public void Print()
        {
            foreach (var gameObject in PlayerLoop.SceneObjects)
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (var component in gameObject.GetComponents<Component>())
                {
                    var content = Content(component);
                    var seen = shown_.TryGetValue(component, out var last);
                    // An unseen component is skipped while its content is empty; a seen one is
                    // printed whenever its content differs. For example, a Text holding "" is
                    // skipped, then "Hi" prints "name: Hi", then "" prints "name: ".
                    if (content == null || (seen ? last == content : content.Length == 0))
                    {
                        continue;
                    }
                    shown_[component] = content;
                    output_.WriteLine(gameObject.name + ": " + content);
                }
            }
        }

        private static string Content(Component component)
        {
            switch (component)
            {
                case Text text:
                    return text.text;
                case TextMesh textMesh:
                    return textMesh.text;
                case InputField inputField:
                    return inputField.text;
                case Toggle toggle:
                    return toggle.isOn ? "on" : "off";
                default:
                    return null;
            }
        }
    }
}
