/*
 * Parses and runs one typed command line against the scene. `send` finds a named object and calls
 * a method on the first MonoBehaviour that has a matching name and parameter count, converting the
 * text arguments to the parameter types. `type` fills an InputField and fires its end-edit event.
 * Run returns the delay the caller should hold before the next line, and reports input errors of
 * the caught kinds to standard error.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor.Player
{
    /// <summary>
    /// Typed input, one command a line: `send object Method [args]`, `type object text`,
    /// `key KeyCode`, `wait seconds`, `path file`, `quit`.
    /// </summary>
    public class Commands
    {
        /// <summary>Runs one command; returns how many seconds to wait before the next.</summary>
        public float Run(string line)
        {
            // The line splits into at most three parts: the command, the object name, and the rest
            // left whole. So `type field hello world` keeps 'hello world' as one text, and `send`
            // gets 'Method arg1 arg2' to split again.
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return 0f;
            }
            try
            {
                switch (words[0])
                {
                    case "send":
                        // words[2] is split again: its first word is the method name and the rest
                        // are the arguments. A `send` with no method has no words[2] and ends in
                        // the caught IndexOutOfRangeException.
                        Send(Find(words[1]), words[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                        break;
                    case "type":
                        Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
                        break;
                    case "key":
                        Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                        break;
                    case "wait":
                        // This is the only command that returns a delay. It is parsed with the
                        // invariant culture, so '0.5' reads as half a second whatever the
                        // machine's locale.
                        return float.Parse(words[1], CultureInfo.InvariantCulture);
                    case "path":
                        // The answer of the next file dialog: the file the user picks there.
                        SFB.StandaloneFileBrowser.NextPath = line.Trim().Substring(4).Trim();
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                    default:
                        Console.Error.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception exception) when (exception is IndexOutOfRangeException || exception is ArgumentException || exception is FormatException || exception is InvalidOperationException)
            {
                // Only the exception types in the filter reach here; any other leaves Run. An
                // unknown key name and a missing object both arrive as ArgumentException.
                Console.Error.WriteLine(line + ": " + exception.Message);
            }
            return 0f;
        }

        private static GameObject Find(string name)
        {
            // Several objects may share a name. Active ones sort first, so an inactive one is
            // picked only when no active object has that name.
            var found = PlayerLoop.SceneObjects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
            if (found == null)
            {
                throw new ArgumentException("no object named " + name);
            }
            return found;
        }

        /// <summary>What a button or UI event wired to that method calls.</summary>
        private static void Send(GameObject target, string[] words)
        {
            var arguments = words.Skip(1).ToArray();
            foreach (var component in target.GetComponents<MonoBehaviour>())
            {
                // Methods are matched by name and parameter count only, in the order GetComponents
                // returns the components. The first match wins, and overloads with the same count
                // are not told apart by type.
                var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == arguments.Length);
                if (method != null)
                {
                    // Each text argument is converted to the type of the parameter at the same
                    // position.
                    var values = method.GetParameters().Select((p, i) => Convert(arguments[i], p.ParameterType)).ToArray();
                    PlayerLoop.Call(component, words[0], values);
                    return;
                }
            }
            throw new ArgumentException(target.name + " has no method " + words[0]);
        }

        private static object Convert(string word, System.Type type)
        {
            if (type.IsEnum)
            {
                // The parse is case-sensitive: 'Right' matches an enum member of that name,
                // 'right' does not.
                return Enum.Parse(type, word);
            }
            return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Typing into an InputField, then ending the edit.</summary>
        private static void Type(GameObject target, string text)
        {
            var field = target.GetComponent<InputField>();
            if (field == null)
            {
                throw new ArgumentException(target.name + " has no InputField");
            }
            field.text = text;
            // The event is fired with the text just set, as the end of an edit would, so onEndEdit
            // listeners see the new value.
            field.onEndEdit.Invoke(field.text);
        }
    }
}
