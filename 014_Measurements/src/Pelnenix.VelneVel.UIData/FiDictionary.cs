using System.Collections.Generic;
using System.Linq;

namespace Pelnenix.VelneVel.UIData
{
    public class FiDictionary<TKey, TValue>
        where TValue : class
    {
        private readonly Dictionary<TKey, TValue> _dict = new Dictionary<TKey, TValue>();
        
        public void Add(TKey key, TValue value )
        { 
            _dict.Add(key, value);
        }

        // Use when datasetter of SelectedItem is called - so selection has to be found in 
        //   dictionary. If not the first entry is returned in the hope that next time the value will match.
        public TValue GetValueOrDefault(TKey dp)
        {
            TValue result;
            if (_dict.TryGetValue(dp, out result)) return result;
            return _dict.First().Value;
        }

        // Use when valuegetter of SelectedItem is called - so we have to select key from dictionary.
        //   If nothing could be found use first dict entry as failsave 
        public TKey GetKeyOrDefault(TValue selectedItem)
        {
            // Selected item bleibt bei Losswahl im Popup auf der alten Belegung - Wert im Dict kann
            // aber bereits aktualisiert worden sein, daher hier via Referenz versuchen das Item zu finden.
            return _dict.ContainsValue(selectedItem) ? _dict.First(kvp => ReferenceEquals(kvp.Value, selectedItem)).Key: _dict.First().Key;
        }

        public IEnumerable<TValue> ValueList => _dict.Values.ToList();

        public IEnumerable<KeyValuePair<TKey,TValue>> EntryList => _dict.ToList();

        public KeyValuePair<TKey,TValue> GetEntry(TKey key)
        {
            return _dict.ContainsKey(key) ? _dict.First(x => x.Key.Equals(key)) : _dict.First();
        }
    }
}
