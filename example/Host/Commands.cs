/*
 * Runs text commands that drive a running scene. Execute splits a line on whitespace, looks up its
 * first word in the lazily built Commands table, checks that enough arguments follow, then calls
 * the handler with both the split words and the raw line. Handlers find objects by name through
 * Lookup, send pointer, drag, input-field, animator or menu events to their components, and then
 * usually advance one frame through PlayerLoop.RunFrame so per-frame code can react. Failures are
 * reported as HostException. Skipped interactions are reported on Out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public partial class Runner
    {
        /// <summary>
        /// Backing field for Commands; it stays null until Commands is first read.
        /// </summary>
        private Dictionary<string, (int count, Action<string[], string> run)> _commands;

        /// <summary>
        /// Each entry maps a lower-case command word to a pair: the least number of words that must
        /// follow it, and an action that takes the split words (index 0 is the command) and the raw
        /// line. For axis, every word between the command and the last one forms the axis name, and
        /// the last word is read as an invariant-culture float, so "axis Mouse X 0.5" sets axis
        /// "Mouse X" to 0.5. The type and menu commands use Tail so their trailing text can keep
        /// its inner spaces.
        /// </summary>
        private Dictionary<string, (int count, Action<string[], string> run)> Commands => _commands ??= new Dictionary<string, (int, Action<string[], string>)>
        {
            // Frame counts must parse as integers of zero or more; anything else throws
            // HostException with the bad word.
            ["frames"] = (1, (a, t) => Frames(int.TryParse(a[1], out var n) && n >= 0 ? n : throw new HostException("bad frame count " + a[1]))),
            ["axis"] = (2, (a, t) => Input.SetAxis(string.Join(" ", a.Skip(1).Take(a.Length - 2)), float.TryParse(a[a.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : throw new HostException("bad axis value " + a[a.Length - 1]))),
            ["tap"] = (1, (a, t) => Tap(a[1])),
            ["click"] = (1, (a, t) => Click(a[1], 1)),
            ["doubleclick"] = (1, (a, t) => Click(a[1], 2)),
            ["drag"] = (2, (a, t) => Drag(Lookup(a[1]), Lookup(a[2]))),
            ["type"] = (1, (a, t) => TypeText(a[1], Tail(t))),
            ["send"] = (2, (a, t) => Lookup(a[1]).SendMessage(a[2])),
            ["state"] = (2, (a, t) => State(a[1], a[2].ToLowerInvariant())),
            ["menu"] = (2, (a, t) => Menu(a[1], Tail(t).Trim())),
            ["screen"] = (0, (a, t) => Printer.Screen(Out)),
            ["show"] = (1, (a, t) => Printer.Show(Out, Lookup(a[1]))),
        };

        /// <summary>
        /// Entry point for one command line.
        /// </summary>
        private void Execute(string text)
        {
            // Passing a null separator array splits on any whitespace, and RemoveEmptyEntries
            // drops runs of spaces, so "click   Ok" yields two words.
            var args = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Lookup ignores case because the word is lower-cased first, but the error message
            // repeats the word as the user typed it.
            if (!Commands.TryGetValue(args[0].ToLowerInvariant(), out var command))
            {
                throw new HostException("unknown command " + args[0]);
            }
            // The word array includes the command itself, so a command that needs count arguments
            // needs more than count words. For example "drag A B" has 3 words, which passes a
            // count of 2.
            if (args.Length <= command.count)
            {
                throw new HostException(args[0] + " needs " + command.count + " argument(s)");
            }
            command.run(args, text);
        }

        /// <summary>
        /// Returns everything after the first two whitespace-separated words, for example "type
        /// Name hello world" gives "hello world". If only two words are present, the group is empty
        /// and the result is "".
        /// </summary>
        private static string Tail(string text)
        {
            return Regex.Match(text, @"^\S+\s+\S+\s*(.*)$").Groups[1].Value;
        }

        /// <summary>
        /// Components that are not Behaviours have no enabled flag, so they always count as live.
        /// Behaviours count only while enabled.
        /// </summary>
        private static bool Live(Component c)
        {
            return !(c is Behaviour b) || b.enabled;
        }

        /// <summary>
        /// Builds a pointer event with no EventSystem, the given click count, and the target as the
        /// entered object.
        /// </summary>
        private static PointerEventData Pointer(GameObject target, int clicks)
        {
            return new PointerEventData(null) { clickCount = clicks, pointerEnter = target };
        }

        /// <summary>
        /// Activity is checked first, so an inactive object is reported as "inactive" even if it is
        /// also disabled. It returns true only when neither reason applies.
        /// </summary>
        private bool Hit(GameObject go, string name, bool enabled)
        {
            var why = !go.activeInHierarchy ? "inactive" : !enabled ? "disabled" : null;
            if (why != null)
            {
                Out.WriteLine("not hit: " + name + " is " + why);
            }
            return why == null;
        }

        /// <summary>
        /// Presses a named control either through raw pointer handlers or through a Button or
        /// Toggle.
        /// </summary>
        private void Tap(string name)
        {
            var go = Lookup(name);
            // Selectables are excluded so that the Button or Toggle's own pointer handling is not
            // run here. Those controls are handled through control instead.
            var handlers = go.GetComponents<Component>().Where(c => (c is IPointerDownHandler || c is IPointerUpHandler) && !(c is Selectable)).ToList();
            var control = go.GetComponents<Component>().FirstOrDefault(c => c is Button || c is Toggle) as Selectable;
            // An object with neither raw handlers nor a Button or Toggle cannot be tapped.
            if (handlers.Count == 0 && control == null)
            {
                throw new HostException(name + " is not a control");
            }
            // When raw handlers exist, control may be null, and this condition then never touches
            // it. Otherwise the Button or Toggle must be both enabled and interactable.
            if (!Hit(go, name, handlers.Count > 0 ? handlers.Any(Live) : control.enabled && control.interactable))
            {
                return;
            }
            // The touch count is set to 1 only for the frame between down and up, so code that
            // polls touches during that frame sees one finger held. It is reset before the up
            // events.
            if (handlers.Count > 0)
            {
                var data = Pointer(go, 1);
                handlers.Where(Live).OfType<IPointerDownHandler>().ToList().ForEach(h => h.OnPointerDown(data));
                Input.SetTouchCount(1);
                PlayerLoop.RunFrame();
                Input.SetTouchCount(0);
                handlers.Where(Live).OfType<IPointerUpHandler>().ToList().ForEach(h => h.OnPointerUp(data));
            }
            else if (control is Button button)
            {
                button.onClick.Invoke();
            }
            else
            {
                var toggle = (Toggle)control;
                toggle.isOn = !toggle.isOn;
            }
            // Runs one more frame after the press so that code reacting to the release or click
            // gets a frame to run.
            PlayerLoop.RunFrame();
        }

        /// <summary>
        /// Unlike Tap, only activity is checked here, Selectables are included, and the touch count
        /// is left alone. Every live component gets down, up and click with the same event, whose
        /// clickCount is 1 or 2.
        /// </summary>
        private void Click(string name, int clicks)
        {
            var go = Lookup(name);
            if (!Hit(go, name, true))
            {
                return;
            }
            var all = go.GetComponents<Component>().Where(Live).ToList();
            var data = Pointer(go, clicks);
            all.OfType<IPointerDownHandler>().ToList().ForEach(h => h.OnPointerDown(data));
            all.OfType<IPointerUpHandler>().ToList().ForEach(h => h.OnPointerUp(data));
            all.OfType<IPointerClickHandler>().ToList().ForEach(h => h.OnPointerClick(data));
            PlayerLoop.RunFrame();
        }

        /// <summary>
        /// Sends begin, drag and end, in that order, to the live components on the source. The
        /// single event points at the destination through both pointerEnter and the current
        /// raycast. No activity check is made.
        /// </summary>
        private void Drag(GameObject from, GameObject to)
        {
            var handlers = from.GetComponents<Component>().Where(Live).ToList();
            var data = Pointer(to, 1);
            data.pointerCurrentRaycast = new RaycastResult { gameObject = to };
            handlers.OfType<IBeginDragHandler>().ToList().ForEach(h => h.OnBeginDrag(data));
            handlers.OfType<IDragHandler>().ToList().ForEach(h => h.OnDrag(data));
            handlers.OfType<IEndDragHandler>().ToList().ForEach(h => h.OnEndDrag(data));
            PlayerLoop.RunFrame();
        }

        /// <summary>
        /// Sets the input field text and then raises onEndEdit with the same text, as if editing
        /// had just finished. It throws if the object has no TMP_InputField.
        /// </summary>
        private void TypeText(string name, string text)
        {
            var field = Lookup(name).GetComponent<TMP_InputField>() ?? throw new HostException(name + " has no input field");
            field.text = text;
            field.onEndEdit.Invoke(text);
            PlayerLoop.RunFrame();
        }

        /// <summary>
        /// Calls OnStateExit or OnStateUpdate on every StateMachineBehaviour of the object's
        /// animator, passing a default AnimatorStateInfo and layer 0. The animator is looked up
        /// before the verb is validated, so a missing animator is reported first.
        /// </summary>
        private void State(string name, string what)
        {
            var animator = Lookup(name).GetComponent<Animator>() ?? throw new HostException(name + " has no animator");
            if (what != "exit" && what != "update")
            {
                throw new HostException("state needs exit or update");
            }
            foreach (var behaviour in animator.GetBehaviours<StateMachineBehaviour>())
            {
                if (what == "exit")
                {
                    behaviour.OnStateExit(animator, default(AnimatorStateInfo), 0);
                }
                else
                {
                    behaviour.OnStateUpdate(animator, default(AnimatorStateInfo), 0);
                }
            }
        }

        /// <summary>
        /// Invokes the first parameterless method found, matched either by its name or by its
        /// ContextMenu item text. The text is the trimmed Tail of the line, so an item name may
        /// contain spaces.
        /// </summary>
        private void Menu(string name, string method)
        {
            foreach (var component in Lookup(name).GetComponents<Component>())
            {
                // Components are searched in order, and each one's type chain is walked from most
                // derived to base, so a derived match wins over a base one.
                for (var type = component.GetType(); type != null; type = type.BaseType)
                {
                    var found = type.GetMethods(Build.Flags).Where(m => m.GetParameters().Length == 0)
                        .FirstOrDefault(m => m.Name == method || m.GetCustomAttribute<ContextMenu>()?.menuItem == method);
                    if (found != null)
                    {
                        // The method runs inside PlayerLoop.Edit, and the search stops after the
                        // first match.
                        PlayerLoop.Edit(() => found.Invoke(component, null));
                        return;
                    }
                }
            }
            throw new HostException(name + " has no menu item " + method);
        }
    }
}
