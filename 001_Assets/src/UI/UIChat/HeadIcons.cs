/*
 * A singleton kept across scene loads that shows an area icon. The area label's text is used as a
 * sprite name: when a sprite is found, the image is shown and the label text is cleared; otherwise
 * only the label is shown or hidden, following showTxt.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HeadIcons : MonoBehaviour
{
    public List<Texture> list;
    public static HeadIcons Inst;

    void Awake() {
        // A second instance destroys its own game object, so Inst keeps the first one across scene
        // loads.
        if (Inst != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Inst = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void ShowCountryIcon(Text areaText,Image img,bool showTxt=true) { 
        if(img==null){//没绑定图片组件，只按需显示文字
            if (!showTxt)
            {
                areaText.gameObject.SetActive(false);
            }
            else
            {
                areaText.gameObject.SetActive(true);
            }

            return;
        }

        Sprite sp = SpriteSource.Inst.FindSprite(areaText.text); //获取贴图 
        if (sp == null)//没获取到贴图，按需显示文字
        {
            img.gameObject.SetActive(false);
            if (!showTxt)
            {
                areaText.gameObject.SetActive(false);
            }
            else
            {
                areaText.gameObject.SetActive(true);
            }

            return;
        }
        img.gameObject.SetActive(true);
        areaText.gameObject.SetActive(true);
        img.sprite = sp;
        areaText.text = string.Empty;

    
    }
}
