/*
 * Event handler signature taking a sender and plain EventArgs.
 */
using System;

namespace System.Landix
{
    public delegate void EventOnUpdateDelegate(object sender, EventArgs e);
}
