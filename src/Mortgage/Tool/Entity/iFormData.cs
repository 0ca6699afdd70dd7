/*
 * Plain containers for a form's data: iFormData holds a list of iFormItemData, each pairing a
 * string key with a string value. The list is null until a caller assigns one.
 */
using System.Collections.Generic;

namespace cyleLia.Mortgage.Tool.Entity
{
    public class iFormData
    {
        private List<iFormItemData> _items;
        public iFormData() { }

        public List<iFormItemData> Items
        {
            get { return _items; }
            set { _items = value; }
        }
    }

    public class iFormItemData
    {
        private string _key;
        private string _value;
        public iFormItemData() { }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
