/*
 * Identifiers for the ten bonus effects, numbered implicitly from zero in declaration order.
 */
namespace Veltafen.DataResources
{
    public enum BonusEffect
    {
        BON001_effect,
        BON002_effect,
        BON003_effect,
        BON004_effect,
        BON005_effect,
        BON006_effect,
        BON007_effect,
        BON008_effect,
        BON009_effect,
        BON010_effect
    }
}
