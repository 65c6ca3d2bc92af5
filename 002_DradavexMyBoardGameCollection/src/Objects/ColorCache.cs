/*
 * Memoizes Xamarin.Forms colors by hex string, so each distinct string is parsed once. Keys are
 * matched exactly, so "#FFF" and "#fff" are stored separately. GetColorFromHex must not be called
 * after Dispose.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Objects
{
    public class ColorCache : IDisposable
    {
        private Dictionary<string, Color> _hexToColor = new Dictionary<string, Color>();

        public Color GetColorFromHex(string hex)
        {
            if (_hexToColor.TryGetValue(hex, out Color value))
                return value;

            _hexToColor.Add(hex, value = Color.FromHex(hex));
            return value;
        }

        public void Dispose()
        {
            _hexToColor.Clear();
            _hexToColor = null;
        }
    }
}
