/*
 * Declares XOYL as a platform that takes all of FDYL's behavior unchanged.
 */
namespace IntelligentPlanning
{
    public class XOYL : FDYL
    {
    }
}
