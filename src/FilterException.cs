/*
 * Exception whose optional route location records where filtering failed; it stays null when the
 * message-only constructor is used.
 */
using System;

namespace LANNOLOR.CrossSection.Gui
{
    public class FilterException : Exception
    {
        LANNOLOR.Generic.ILocation _routeLoc;

        public FilterException(string message) : base(message) { }
        public FilterException(string message, LANNOLOR.Generic.ILocation RouteLoc) : base(message) { _routeLoc = RouteLoc; }

        public LANNOLOR.Generic.ILocation RouteLocation
        {
            get { return _routeLoc; }
        }

        /// <summary>
        /// Hides the base Message, yet returns the same text.
        /// </summary>
        public new string Message                  //Method hiding..
        {
            get { return base.Message; }
        }

    }
}
