/*
 * String-backed enumeration of state types with DefaultState as its only value; SetStateTypeName
 * stores its ToString result as the name.
 */
using UnityEngine;

public sealed class MenuResultStateType
{
    private readonly string name;
    private MenuResultStateType(string name)
    {
		     this.name = name;
    }

    public static readonly MenuResultStateType DefaultState = new MenuResultStateType("DefaultState");

    public override string ToString()
    {
		    return name;
    }
}
