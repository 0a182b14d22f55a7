/*
 * Zenject installer: it registers four RectTransform fields, assigned in the scene, under string
 * ids, so that members marked [Inject] with the same id receive those objects.
 */
using UnityEngine;
using Zenject;

public class GameInstaller : MonoInstaller
{
    public RectTransform JianTou;
    public RectTransform HeroMon;
    public RectTransform ThatMon;
    public RectTransform Gou;

    //绑定游戏场景的箭头、我方和敌方武将栏、政策勾
    public override void InstallBindings()
    {
        Container.Bind<RectTransform>().WithId("JianTou").FromInstance(JianTou);
        Container.Bind<RectTransform>().WithId("HeroMon").FromInstance(HeroMon);
        Container.Bind<RectTransform>().WithId("ThatMon").FromInstance(ThatMon);
        Container.Bind<RectTransform>().WithId("Gou").FromInstance(Gou);
    }
}
