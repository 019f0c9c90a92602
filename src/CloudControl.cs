/*
 * isMoveDone waits one frame, closes the shop info panel if the static isJumpShop flag is set and
 * clears it, adds the ShopInforHUD scene, then calls TipsManager.outCloud.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudControl : MonoBehaviour {

    public static bool isJumpShop;


    public void disableGameObject()
    {
        this.gameObject.SetActive(false);
    }

    public void  isMoveDone()
    {
        StartCoroutine(logic()); 
    }

    IEnumerator logic(){
        yield return new WaitForEndOfFrame();
        if (isJumpShop)
        {
            ShopInforControl.instance.close();
            isJumpShop = false;
        }
        LoadLevel.loadSceneAdd(LoadLevel.SceneName.ShopInforHUD.ToString());
        TipsManager.instance.outCloud();
    }
}
