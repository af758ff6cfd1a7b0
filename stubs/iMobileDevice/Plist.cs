// Stand-in for iMobileDevice-net's Plist API (see LibiMobileDevice.cs): a node is a string, a
// boolean or a dictionary of nodes.
using System;
using System.Collections.Generic;

namespace iMobileDevice.Plist
{
    public class PlistHandle : IDisposable
    {
        internal PlistHandle(object value)
        {
            Value = value;
        }

        internal object Value { get; }

        internal Dictionary<string, PlistHandle> Items => (Dictionary<string, PlistHandle>)Value;

        /// <summary>
        /// Disposal does nothing in this stub, whereas the real handle frees the native plist node.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class PlistApi
    {
        public PlistHandle plist_new_dict() => new PlistHandle(new Dictionary<string, PlistHandle>());

        public PlistHandle plist_new_string(string val) => new PlistHandle(val);

        public PlistHandle plist_new_bool(char val) => new PlistHandle(val != 0);

        public void plist_dict_set_item(PlistHandle node, string key, PlistHandle item) => node.Items[key] = item;

        public PlistHandle plist_dict_get_item(PlistHandle node, string key)
        {
            PlistHandle item;
            node.Items.TryGetValue(key, out item);
            return item;
        }

        public void plist_get_string_val(PlistHandle node, out string val) => val = node?.Value as string;

        public void plist_get_bool_val(PlistHandle node, ref char val) => val = Equals(node?.Value, true) ? (char)1 : (char)0;
    }
}
