/*
 * Defines a codon and the conditions it was read under, and decides whether it is built. BuildItem
 * looks up the doozer registered under the codon's element name. When a failing condition asks to
 * Exclude, the codon is dropped unless the doozer handles conditions itself; otherwise the doozer
 * builds it with the already built sub-items. Conditions find their evaluator by name in the
 * global registry each time they are checked, so evaluators must be registered before items are
 * built.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ICSharpCode.Core
{
    /// <summary>
    /// One element of a path: its element name picks the doozer, its attributes are the properties.
    /// </summary>
    public class Codon
    {
        readonly AddIn addIn;
        readonly string name;
        readonly Properties properties;
        readonly Condition[] conditions;

        public Codon(AddIn addIn, string name, Properties properties, Condition[] conditions)
        {
            this.addIn = addIn;
            this.name = name;
            this.properties = properties;
            this.conditions = conditions;
        }

        public AddIn AddIn
        {
            get { return addIn; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Id
        {
            // A codon without an id attribute reads as an empty string here, not null.
            get { return properties["id"]; }
        }

        public Properties Properties
        {
            get { return properties; }
        }

        public Condition[] Conditions
        {
            get { return conditions; }
        }

        /// <summary>
        /// The action of the first condition that does not hold, or Nothing when all hold.
        /// </summary>
        public ConditionFailedAction GetFailedAction(object caller)
        {
            // Conditions are checked in order and the loop stops at the first failure. If a
            // Disable condition fails before an Exclude one, the result is Disable and the later
            // evaluator is never called.
            foreach (Condition condition in conditions)
            {
                if (!condition.IsValid(caller))
                {
                    return condition.Action;
                }
            }
            return ConditionFailedAction.Nothing;
        }

        public object BuildItem(object caller, ArrayList subItems)
        {
            IDoozer doozer;
            // A missing doozer throws before any condition is evaluated.
            if (!AddInTree.Doozers.TryGetValue(name, out doozer))
            {
                throw new InvalidOperationException("Doozer " + name + " not found!");
            }
            // Only Exclude drops the item here; Disable still builds. A doozer that handles
            // conditions receives every codon.
            if (!doozer.HandleConditions && GetFailedAction(caller) == ConditionFailedAction.Exclude)
            {
                return null;
            }
            return doozer.BuildItem(caller, this, subItems);
        }

        public override string ToString()
        {
            return name + " id=" + Id;
        }
    }

    /// <summary>
    /// Attribute bag of a codon; a missing key reads as an empty string.
    /// </summary>
    public class Properties
    {
        readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public string this[string property]
        {
            get
            {
                string value;
                // A missing key reads as an empty string; Contains tells a missing key apart from
                // an empty value.
                return properties.TryGetValue(property, out value) ? value : "";
            }
            set
            {
                properties[property] = value;
            }
        }

        public bool Contains(string property)
        {
            return properties.ContainsKey(property);
        }
    }

    public enum ConditionFailedAction
    {
        Nothing,
        Exclude,
        Disable
    }

    public interface IConditionEvaluator
    {
        bool IsValid(object caller, Condition condition);
    }

    /// <summary>
    /// &lt;Condition name=".." action="Exclude|Disable" ...&gt; around codons; the evaluator of that
    /// name decides. The action defaults to Exclude.
    /// </summary>
    public class Condition
    {
        readonly string name;
        readonly Properties properties;

        public Condition(string name, Properties properties)
        {
            this.name = name;
            this.properties = properties;
        }

        public string Name
        {
            get { return name; }
        }

        public Properties Properties
        {
            get { return properties; }
        }

        public ConditionFailedAction Action
        {
            get
            {
                // Enum.Parse here is case-sensitive and throws on an unknown name. An empty action
                // attribute also throws, because Contains is still true for it.
                return properties.Contains("action")
                    ? (ConditionFailedAction)Enum.Parse(typeof(ConditionFailedAction), properties["action"])
                    : ConditionFailedAction.Exclude;
            }
        }

        public bool IsValid(object caller)
        {
            IConditionEvaluator evaluator;
            if (!AddInTree.ConditionEvaluators.TryGetValue(name, out evaluator))
            {
                // The evaluator is looked up on every call, so one registered after the files were
                // loaded still applies.
                throw new InvalidOperationException("Condition evaluator " + name + " not found!");
            }
            return evaluator.IsValid(caller, this);
        }
    }
}
