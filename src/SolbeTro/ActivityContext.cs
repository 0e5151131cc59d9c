/*
 * Empty data-binding context type that adds no members to Context.
 */
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    public class ActivityContext : Context
    {

    }
}
