/*
 * Identifiers for four enemy effects, numbered implicitly from zero.
 */
namespace Veltafen.DataResources
{
    public enum EnemyEffect
    {

        enemy_effect_1,
        enemy_effect_2
        , enemy_effect_3,
        enemy_effect_4
    }
}
