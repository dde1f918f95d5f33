using Assets.Scripts.Common.NetWork;
using Assets.Scripts.Common.Entity;
using Assets.Scripts.Game.DaA;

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
