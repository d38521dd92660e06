/*
 * Declares an empty public class Foo with no members or behavior.
 */
namespace VALLAREX.SIO.Client.Input
{
    public class Foo
    {
    }
}
