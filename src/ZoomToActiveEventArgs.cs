/*
 * Carries the object that Zoom handlers should show or zoom to.
 */
using System;

namespace LANNOLOR.CrossSection.Gui
{
    public class ZoomToActiveEventArgs : EventArgs
    {
        public object Obj { get; private set; }

        internal ZoomToActiveEventArgs(object obj)
        {
            this.Obj = obj;
        }
    }
}
