/*
 * Maps a numeric type to a ClientKernel singleton: 1 gives DaAFriendResolveData, 2 and 4 both give
 * DaAResolveData, and any other value returns null.
 */
using Assets.Scripts.Common.NetWork;

public class DaAClientKernel
{
    public static ClientKernel GetDaAResolveData(int type)
    {
        switch (type)
        {
            case 1:
                return DaAFriendResolveData.Instance;
            case 2:
                return DaAResolveData.Instance;
            case 4:
                return DaAResolveData.Instance;
        }
        return null;
    }            
}
