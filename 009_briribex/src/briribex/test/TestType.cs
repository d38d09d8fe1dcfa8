/*
 * Names the categories tests can be grouped by, numbered 0 to 3.
 */
namespace briribex.test
{
    public enum TestType
    {        
        Unit,
        System,
        Robot,
        Tsys
    }
}
