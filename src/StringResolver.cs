/*
 * Maps fixed integer ids to display strings used by the window, such as its default second name.
 * Any id that is not listed throws ArgumentOutOfRangeException, so each new id needs its own case
 * here.
 */
using System;

internal static class StringResolver
{
    internal static string GetString(int id)
    {
        switch (id)
        {
            case -1218531152:
                return "(";
            case -1218531144:
                return ", ";
            case -1218531168:
                return ")";
            case -1218472744:
                return "Checkers";
            case -1218472781:
                return "Click a piece, then the square to move it to.";
            case -1218531195:
                return "Player";
            case -1218472727:
                return "Cpu (computer)";
            default:
                throw new ArgumentOutOfRangeException(nameof(id));
        }
    }
}
