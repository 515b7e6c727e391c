// Stand-in for Windows UI Automation (UIAutomationClient): search scopes, properties and the
// conditions that FindAll/FindFirst test against each element of this process's Windows Forms tree.
namespace System.Windows.Automation
{
    using System.Linq;

    [Flags]
    public enum TreeScope
    {
        Element = 1,
        Children = 2,
        Descendants = 4,
    }

    public class AutomationProperty
    {
        private readonly Func<Node, object> read;

        internal AutomationProperty(Func<Node, object> read)
        {
            this.read = read;
        }

        internal object Read(Node node)
        {
            return this.read(node);
        }
    }

    public abstract class Condition
    {
        public static readonly Condition TrueCondition = new TrueConditionImpl();

        internal abstract bool Matches(Node node);

        private sealed class TrueConditionImpl : Condition
        {
            internal override bool Matches(Node node)
            {
                return true;
            }
        }
    }

    public class PropertyCondition : Condition
    {
        private readonly AutomationProperty property;
        private readonly object value;

        public PropertyCondition(AutomationProperty property, object value)
        {
            this.property = property;
            this.value = value;
        }

        internal override bool Matches(Node node)
        {
            return object.Equals(this.property.Read(node), this.value);
        }
    }

    public class AndCondition : Condition
    {
        private readonly Condition[] conditions;

        public AndCondition(params Condition[] conditions)
        {
            this.conditions = conditions;
        }

        internal override bool Matches(Node node)
        {
            return this.conditions.All(c => c.Matches(node));
        }
    }

    public class OrCondition : Condition
    {
        private readonly Condition[] conditions;

        public OrCondition(params Condition[] conditions)
        {
            this.conditions = conditions;
        }

        internal override bool Matches(Node node)
        {
            return this.conditions.Any(c => c.Matches(node));
        }
    }
}
