using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using Xunit;

// Job 20: a pool got through Singletons hands out the game's pooled units and takes them back.
public class PoolTests
{
    [Fact]
    public void PoolHandsOutNamedUnitsPerTypeAndTakesThemBack()
    {
        TestGame.NewProcess();
        string name = "pool_Hit";
        var pool = Singletons.Get<Pool_Comp>(name);
        Assert.Same(pool, Singletons.Get<Pool_Comp>(name));
        // Once its object is destroyed elsewhere, the name gives a new one.
        Object.DestroyImmediate(pool.gameObject);
        Assert.NotSame(pool, pool = Singletons.Get<Pool_Comp>(name));
        Assert.Same(pool, Singletons.Get<Pool_Comp>(name));

        var template = new GameObject("Hit");
        template.AddComponent<HitItem>();
        pool.getList<HitItem>().setTemplate(template);
        var hit0 = pool.takeUnit<HitItem>();
        var hit1 = pool.takeUnit<HitItem>();
        Assert.Equal(("Hit(Clone)_0", "Hit(Clone)_1"), (hit0.name, hit1.name));
        Assert.Same(pool.m_work, hit0.transform.parent);
        Assert.True(hit0.gameObject.activeInHierarchy);

        hit0.restore();
        Assert.Same(pool.m_idle, hit0.transform.parent);
        Assert.False(hit0.gameObject.activeInHierarchy);

        // No template: a new object named after the type; its own list, not HitItem's idle unit.
        Assert.NotSame(pool.getList<HitItem>(), pool.getList<UIItem>());
        var tip = pool.takeUnit<UIItem>();
        Assert.Equal("UIItem_0", tip.name);
        Assert.Same(hit0, pool.takeUnit<HitItem>());
        Assert.True(hit0.gameObject.activeInHierarchy);

        // UIItem restores itself again from OnDisable; with one more restore it is still idle once.
        tip.restore();
        tip.restore();
        Assert.Same(tip, pool.takeUnit<UIItem>());
        Assert.Equal("UIItem_1", pool.takeUnit<UIItem>().name);
    }
}
