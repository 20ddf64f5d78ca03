// Stand-in for Infragistics.Shared: keyed sub-objects and the resource customizer through which an
// application replaces a control library's built-in texts.
using System.Collections.Generic;

namespace Infragistics.Shared
{
    public abstract class KeyedSubObjectBase
    {
        public virtual string Key { get; set; }
        public object Tag { get; set; }
    }

    public class ResourceCustomizer
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public void SetCustomizedString(string name, string value)
        {
            if (value == null) strings.Remove(name); else strings[name] = value;
        }

        public string GetCustomizedString(string name) => strings.TryGetValue(name, out string s) ? s : null;

        public void ResetAllCustomizedStrings() => strings.Clear();
    }
}
