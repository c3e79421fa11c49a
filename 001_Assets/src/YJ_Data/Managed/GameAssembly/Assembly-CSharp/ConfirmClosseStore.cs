/*
 * Handles the prompt to leave the store. Confirm clears all three preview IDs and pops the UI
 * stack twice; Cancel pops it once.
 */
using UnityEngine;
using UnityEngine.UI;
using GameTools;
using GameMessages;


public class ConfirmClosseStore : MonoBehaviour
    {

        void Start()
        {

        }

        void Update()
        {

        }


        public void Confirm()
        {
            // cancel preview 
            StoreData.PreviewSkinID = 0;
            StoreData.PreviewOrnamentID = 0;
            StoreData.PreviewPendantID = 0;

			// The first GoBack closes this prompt and the second closes the screen beneath it.
			UILobby.Current.GoBack();
            UILobby.Current.GoBack();
        }

        public void Cancel()
        {
            UILobby.Current.GoBack();
        }
    }
