/*
 * Runner loads one registered scene and then executes text commands one line at a time. Comments
 * and blank lines are skipped before a command reaches Execute. Guard wraps the scene load and
 * every command, printing failures instead of rethrowing, so a script keeps running after a
 * failing line. Find resolves object names for commands, treating Slot_i_j names as inventory
 * element lookups.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SimpleUI.Inventory;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Guard prints HostException as a plain "error:" line without the stack location that other
    /// exceptions get.
    /// </summary>
    public class HostException : Exception
    {
        public HostException(string message) : base(message)
        {
        }
    }

    public partial class Runner
    {
        private TextWriter _out;

        /// <summary>
        /// Only an unknown scene name throws from here. Failures while loading the scene are caught
        /// and printed by Guard.
        /// </summary>
        public Runner(string scene, TextWriter output = null)
        {
            if (!Scenes.TryGet(scene, out var build))
            {
                throw new ArgumentException("unknown scene " + scene + " (scenes: " + string.Join(", ", Scenes.Names) + ")");
            }
            _out = output;
            Guard(() => PlayerLoop.LoadScene(scene, build));
        }

        public bool Echo { get; set; }

        /// <summary>
        /// Console.Out is used whenever no writer was passed in.
        /// </summary>
        public TextWriter Out => _out ?? Console.Out;

        public void RunScript(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                Run(line);
            }
        }

        public void Run(string line)
        {
            // The comment is stripped before trimming, so "  # note" becomes empty and is skipped,
            // and the echo shows the stripped command.
            var text = StripComment(line).Trim();
            if (text.Length == 0)
            {
                return;
            }
            if (Echo)
            {
                Out.WriteLine("> " + text);
            }
            Guard(() => Execute(text));
            // Flushing after each line keeps echoed commands and their output in order on buffered
            // writers.
            Out.Flush();
        }

        public void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                PlayerLoop.RunFrame();
            }
        }

        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (HostException e)
            {
                Out.WriteLine("error: " + e.Message);
            }
            catch (Exception e)
            {
                // Reflection wraps exceptions thrown by invoked methods, so the wrappers are
                // peeled to report the real exception type and message.
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Out.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
                var frames = new StackTrace(e, true).GetFrames() ?? new StackFrame[0];
                // The location shown is the first frame in Assembly-CSharp, otherwise the first
                // outside System* and UnityEngine, otherwise the top frame.
                var frame = frames.FirstOrDefault(f => Assembly(f) == "Assembly-CSharp") ?? frames.FirstOrDefault(f => !Assembly(f).StartsWith("System") && Assembly(f) != "UnityEngine") ?? frames.FirstOrDefault();
                var method = frame?.GetMethod();
                if (method != null)
                {
                    var file = frame.GetFileName();
                    // File and line are appended only when symbols supply a file name.
                    Out.WriteLine("  at " + method.DeclaringType?.FullName + "." + method.Name + (file == null ? "" : " in " + Path.GetFileName(file) + ":" + frame.GetFileLineNumber()));
                }
            }
        }

        private static string Assembly(StackFrame frame)
        {
            return frame.GetMethod()?.DeclaringType?.Assembly.GetName().Name ?? "";
        }

        private static string StripComment(string line)
        {
            for (var i = 0; i < line.Length; i++)
            {
                // A '#' starts a comment only at the line start or after whitespace, so "a#b" is
                // kept whole and "a #b" becomes "a ".
                if (line[i] == '#' && (i == 0 || char.IsWhiteSpace(line[i - 1])))
                {
                    return line.Substring(0, i);
                }
            }
            return line;
        }

        public static GameObject Find(string name)
        {
            // For example, "Slot_3_0" selects the first active InventoryElement with a Storage,
            // StorageIndex 3 and IndexOfStack 0. When none matches, the result is null with no
            // fallback to a name search.
            var slot = Regex.Match(name, @"^Slot_(\d+)_(\d+)$");
            if (slot.Success)
            {
                return PlayerLoop.SceneObjects.Where(g => g != null && g.activeInHierarchy).Select(g => g.GetComponent<InventoryElement>())
                    .FirstOrDefault(e => e != null && e.Storage != null && e.StorageIndex == int.Parse(slot.Groups[1].Value) && e.IndexOfStack == int.Parse(slot.Groups[2].Value))?.gameObject;
            }
            // Active scene objects with the exact name are preferred, and PlayerLoop.Find is tried
            // only when none matches.
            return PlayerLoop.SceneObjects.FirstOrDefault(g => g != null && g.name == name && g.activeInHierarchy) ?? PlayerLoop.Find(name);
        }

        public static IEnumerable<Transform> Children(Transform t)
        {
            // Children are yielded lazily, and childCount is re-read on each step.
            for (var i = 0; i < t.childCount; i++)
            {
                yield return t.GetChild(i);
            }
        }

        private static GameObject Lookup(string name)
        {
            // Turning a miss into HostException makes Guard print a short error instead of a stack
            // location.
            return Find(name) ?? throw new HostException("no object named " + name);
        }
    }
}
