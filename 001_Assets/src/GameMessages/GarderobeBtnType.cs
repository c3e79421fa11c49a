namespace GameMessages
{
    // compared with GarderobeUI.m_NowSelecting, a GarderobeTabIndex
    public static class GarderobeBtnType
    {
        /// <summary>
        /// This is a const, so callers compile in the GarderobeTabIndex.Skin value.
        /// </summary>
        public const GarderobeTabIndex Wearable = GarderobeTabIndex.Skin;
    }
}
