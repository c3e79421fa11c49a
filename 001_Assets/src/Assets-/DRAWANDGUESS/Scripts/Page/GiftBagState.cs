// The first-charge gift bag's confirm button states (GiftBagUI sets them on a state switch).
public enum GiftBagState
{
	kInitial,
	kUnlock
}
