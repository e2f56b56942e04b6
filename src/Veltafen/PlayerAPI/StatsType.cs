/*
 * Player stat keys stored as int, starting at name = 0 and counting up in declaration order.
 */
namespace Veltafen.PlayerAPI
{
    public enum StatsType : int
    {
        name = 0,
        level,
        exp,
        silver,
        gold,

        health,
        max_health,

        all,

        avatar
    };
}
