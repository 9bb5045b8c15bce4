// Stand-in for the Umeng analytics SDK's GA class: only the pay sources the game names.
namespace Umeng
{
    public class GA
    {
        public enum PaySource
        {
            Source10, SHOP, WEB
        }
    }
}
