// Stand-in for the Chartboost SDK (ChartboostSDK.CBLocation): where in the game an ad shows.
namespace ChartboostSDK;

public class CBLocation {
    public static readonly CBLocation Default = new();
}
