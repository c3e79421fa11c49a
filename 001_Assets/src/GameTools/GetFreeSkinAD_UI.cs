using UnityEngine.UI;

namespace GameTools
{
    // Prompt offering a free skin for watching an ad (the ADdataInfo of today's free-skin ads): confirm or cancel.
    public class GetFreeSkinAD_UI : PromptBase
    {
        public Text m_CountText;

        public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess, Delegates.VoidCallback onFailure)
        {
            // Data that is null or not an ADdataInfo leaves the count text empty instead of
            // throwing.
            GameMessages.ADdataInfo adInfo = data as GameMessages.ADdataInfo;
            m_CountText.text = adInfo != null ? adInfo.adCntTdy.ToString() : string.Empty;
            ShowConfirmInfo(onSuccess, onFailure);
        }
    }
}
