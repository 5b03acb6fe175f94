// Does Unity's part to start AdsManager: the object of the first scene with its inspector
// fields set, then Start, which Unity sends before the first frame.
using UnityEngine;

var gameObject = new GameObject();
var adsManager = gameObject.AddComponent<AdsManager>();
adsManager.appkey = "appodeal-app-key";
adsManager.AppID = "chartboost-app-id";
adsManager.AppSignature = "chartboost-app-signature";
adsManager.base64Key = "base64-public-key";
adsManager.skus = new[] { "coins_100", "remove_ads" };
gameObject.SendMessage("Start");
