//广告和防沉迷的回调
public delegate void AdCallBack();
