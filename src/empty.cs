/*
 * Declares a public class that has no members.
 */
namespace Hydro.MapUI
{
    public class empty { 
    
    }
}
