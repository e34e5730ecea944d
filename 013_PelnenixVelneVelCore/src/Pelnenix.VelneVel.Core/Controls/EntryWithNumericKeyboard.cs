/*
 * Subclasses the Xamarin.Forms Entry and adds no members or behavior, so it serves only as a
 * distinct type.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Controls
{
    public class EntryWithNumericKeyboard : Entry
    {
        public EntryWithNumericKeyboard () { }
    }
}
