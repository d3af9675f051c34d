/*
 * String-backed enumeration of result-menu state events; the private constructor limits values to
 * static instances, only ActionComplete here.
 */
using UnityEngine;

public sealed class MenuResultStateEventType
{
    private readonly string name;
    private MenuResultStateEventType(string name)
    {
		     this.name = name;
    }

    public static readonly MenuResultStateEventType ActionComplete = new MenuResultStateEventType("ActionComplete");

    public override string ToString()
    {
		    return name;
    }
}
