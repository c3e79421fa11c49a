/*
 * Static helpers that check a UIDataBinder's target list and turn it into script source text.
 * Validate logs duplicate target names and strips entries whose object is null. CreateBindingCode
 * fills a template with one public field declaration per target, and
 * UpdateBindingCodeWithNewTargets swaps those declarations inside existing code.
 * ProcessPaxScriptBindingCode rewrites generic GetComponent calls and args indexer assignments,
 * blanks directive and target declaration lines, and caches its result per TextAsset. Several
 * methods return the same shared static sets, so a result is overwritten by the next call and must
 * be copied if it is to be kept.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace LightUI
{
    public class UIDataBinderUtility
    {
        public static void Validate(UIDataBinder binder)
        {
            // The builder is created lazily, so the error is logged only when at least one
            // duplicated name was found.
            StringBuilder s = null;
            foreach (var name in CollectDuplicatedTargetNames(binder))
            {
                if (s == null)
                    s = new StringBuilder();
                s.AppendFormat("{0} ", name);
            }

            if (s != null)
                Debug.LogErrorFormat("{0} has duplicated Target names:{1}", binder.name, s);

            bool hasNullTarget = false;
            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // element into slot i; the binder's own list is modified, not a copy.
            for (var i = 0; i < binder.m_Targets.Count; )
            {
                if (binder.m_Targets[i].obj == null)
                {
                    hasNullTarget = true;
                    binder.m_Targets.RemoveAt(i);
                }
                else
                    i++;
            }
            if (hasNullTarget)
                Debug.LogErrorFormat("{0} has NULL Target", binder.name);
        }

        /// <summary>
        /// The first occurrence of a name goes into names and any later one into duplicated, so
        /// targets named A, B, A, A yield {A}; a null list yields an empty set.
        /// </summary>
        public static HashSet<string> CollectDuplicatedTargetNames(UIDataBinder binder)
        {
            names.Clear();
            duplicated.Clear();

            if (binder.m_Targets != null)
            {
                foreach (var item in binder.m_Targets)
                {
                    if (names.Contains(item.name))
                        duplicated.Add(item.name);
                    else
                        names.Add(item.name);
                }
            }

            return duplicated;
        }

        /// <summary>
        /// Same duplicate scan as the binder overload, applied to event names and sharing the same
        /// static sets.
        /// </summary>
        public static HashSet<string> CollectDuplicatedTargetNames(UIDataEvents events)
        {
            names.Clear();
            duplicated.Clear();

            if (events.m_Events != null)
            {
                foreach (var item in events.m_Events)
                {
                    if (names.Contains(item.name))
                        duplicated.Add(item.name);
                    else
                        names.Add(item.name);
                }
            }

            return duplicated;
        }

        /// <summary>
        /// Always starts with the m_Host line, then adds one line per target built from the runtime
        /// type's short name, e.g. a Text object named title gives "public Text title;"; identical
        /// lines collapse because the result is a set.
        /// </summary>
        public static HashSet<string> CollectTargetDeclarations(UIDataBinder binder)
        {
            targetDeclares.Clear();
            targetDeclares.Add("public UIDataBinder m_Host;");

            if (binder.m_Targets == null)
                binder.m_Targets = new List<UIDataBinder.TargetItem>();
            foreach (var item in binder.m_Targets)
            {
                // Every target must have a non-null obj here; Validate is what removes null
                // entries.
                var type = item.obj.GetType();
                var s = string.Format("public {0} {1};", type.Name, item.name);
                targetDeclares.Add(s);
            }

            return targetDeclares;
        }

        public static string CreateBindingCode(UIDataBinder binder, string className)
        {
            string code = DynamicResources.Load<TextAsset>("BindingCodeTemplate", true).text;

            // Each declaration is indented four spaces and put on its own line, and the whole
            // block replaces the #targets placeholder.
            var targetDeclares = CollectTargetDeclarations(binder);
            var sb = new StringBuilder();
            foreach (var targetDeclare in targetDeclares)
            {
                sb.Append("    ");
                sb.AppendLine(targetDeclare);
            }

            code = code.Replace("#classname", className);
            code = code.Replace("#targets", sb.ToString());
            return code;
        }

        /// <summary>
        /// When new UITarget added, add it in binding code
        /// </summary>
        public static string UpdateBindingCodeWithNewTargets(UIDataBinder binder, string code)
        {
            // Remove all old Target variables
            var lines = new List<string>(code.Split('\n'));
            // Stays -1 when no declaration-shaped line exists, in which case the code is returned
            // untouched and no targets are added.
            int firstTargetLine = -1;
            for (var i = 0; i < lines.Count; )
            {
                var line = lines[i].Trim();
                // The pattern is not anchored, so any trimmed line containing "public Word Word;"
                // counts as a target declaration, wherever it sits in the file.
                if (Regex.IsMatch(line, @"public [a-zA-Z0-9_]+ [a-zA-Z0-9_]+;"))
                {
                    if (firstTargetLine == -1)
                        firstTargetLine = i;
                    lines.RemoveAt(i);
                }
                else
                    i++;
            }

            if (firstTargetLine != -1)
            {
                var targetDeclares = CollectTargetDeclarations(binder);
                var pos = 0;
                foreach (var targetDeclare in targetDeclares)
                {
                    // New declarations go where the first removed line was, in set enumeration
                    // order, so the block stays at the same place in the class.
                    lines.Insert(firstTargetLine + pos, $"    {targetDeclare}");
                    pos++;
                }

                var sb = new StringBuilder(code.Length);
                foreach (var line in lines)
                {
                    sb.AppendLine(line.TrimEnd());
                }
                // Rebuilt lines lose trailing whitespace and get the platform line ending, and the
                // whole result is trimmed at both ends.
                return sb.ToString().Trim();
            }
            else
                return code;
        }

        public static string CreatePaxScriptEntryCode(string className)
        {
            string code = null;
            // The template is loaded only the first time a class name is asked for; later calls
            // return the cached string.
            if (!paxScriptEntryCache.TryGetValue(className, out code))
            {
                string template = DynamicResources.Load<TextAsset>("PaxScriptEntryTemplate", true).text;
                code = template.Replace("#classname", className);
                paxScriptEntryCache.Add(className, code);
            }

            return code;
        }

        public static string ProcessPaxScriptBindingCode(UIDataBinder binder, TextAsset codeAsset)
        {
            string code = null;
            // Cached by asset, so the binder is only used the first time a given asset is
            // processed; later calls with another binder get the first result.
            if (!bindingCodeCache.TryGetValue(codeAsset, out code))
            {
                code = codeAsset.text;
                if (code.Contains("GetComponent<"))
                {
                    // For example "go.GetComponent<Text>()" becomes
                    // "((Text)go.GetComponent(typeof(Text)))", a non-generic call with an explicit
                    // cast.
                    code = Regex.Replace(code, @"([a-zA-Z0-9_]+).GetComponent<([a-zA-Z0-9_]+)>\(\)",
                        m => string.Format("(({0}){1}.GetComponent(typeof({2})))", m.Groups[2].Value, m.Groups[1].Value, m.Groups[2].Value));
                }
                // For example "args[0] = x" becomes "args[0].val = x", so the assignment goes to
                // the element's val member.
                code = Regex.Replace(code, @"args\s*(\[.*\])\s*=",
                    m => string.Format("args{0}.val =", m.Groups[1].Value));

                // Remove the codes related to declaration and use of Target
                var targetDeclares = CollectTargetDeclarations(binder);
                var lines = code.Split('\n');
                var sb = new StringBuilder(code.Length);
                for (int i = 0; i < lines.Length; i++)
                {
                    var line = lines[i].Trim();
                    // Lines are trimmed and blanked rather than removed, so the line count stays
                    // the same while indentation is lost.
                    if (line.StartsWith("#") || targetDeclares.Contains(line))
                        line = string.Empty;
                    sb.AppendLine(line);
                }
                code = sb.ToString();
                bindingCodeCache.Add(codeAsset, code);
            }

            return code;
        }


        /// <summary>
        /// Scratch sets reused by every call; callers get these very instances back.
        /// </summary>
        private static HashSet<string> names = new HashSet<string>();
        private static HashSet<string> duplicated = new HashSet<string>();
        private static HashSet<string> targetDeclares = new HashSet<string>();
        private static Dictionary<string, string> paxScriptEntryCache = new Dictionary<string, string>();
        private static Dictionary<TextAsset, string> bindingCodeCache = new Dictionary<TextAsset, string>();
    }
}
