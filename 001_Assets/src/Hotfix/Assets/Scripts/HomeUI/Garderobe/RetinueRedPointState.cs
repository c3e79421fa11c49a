/// <summary>
/// Why the wardrobe button shows its red point (0: it does not).
/// </summary>
public enum RetinueRedPointState
{
    None,
    NewSkin,
    NewPendant,
    NewUnlockSkin,
    NewTailPipe,
    NewSpoil,
    NewEvolution,
    NewEvolutionLvUp,
    NewClothSnake,
    NewClothMemory,
    NewClothAncient,
}
