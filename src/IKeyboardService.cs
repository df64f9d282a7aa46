/*
 * Contract for a platform keyboard service that raises events when the keyboard is shown or
 * hidden.
 */
using System;

namespace GardeRel
{
    public interface IKeyboardService
    {
        event EventHandler KeyboardIsShown;
        event EventHandler KeyboardIsHidden;
        double valorKeyBoard { get; set; }
    }
}
