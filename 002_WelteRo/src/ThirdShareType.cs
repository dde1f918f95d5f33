// ThirdShareType: the pageType of a shared link, read back by SDK_WM.AutoEnterPage (1 = enter a room by its code).
public enum ThirdShareType
{
    Quamerex_MJ_Share = 1,
}
