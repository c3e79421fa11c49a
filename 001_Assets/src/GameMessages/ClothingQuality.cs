/*
 * Gray, the only member, is 0, the default.
 */
namespace GameMessages
{
    public enum ClothingQuality
    {
        Gray,
    }
}
