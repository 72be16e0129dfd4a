using UnityEngine;
using Xunit;

public class WallWeaponBoxTests : SceneTest
{
    [Fact]
    public void WallBoxOpensAndClosesEvery3Point2Seconds()
    {
        GameObject box = Make("WallWeaponBox");
        box.AddComponent<WallWeaponBox>().isClose = true;
        Animator animator = box.AddComponent<Animator>();
        Engine.Run(3.3f);
        Assert.True(animator.GetBool("isChange"));
        Engine.Run(0.2f);
        Assert.Equal("WeaponBox", box.tag);
        Assert.True(animator.GetBool("isOpen"));
        Engine.Run(3.2f);
        Assert.Equal("Untagged", box.tag);
        Assert.True(animator.GetBool("isClose"));
    }
}

public class LaserBurstTests : SceneTest
{
    [Fact]
    public void LaserCreatorSpawnsEightLasersThenGoesAtThreeSeconds()
    {
        GameObject laser = Engine.Prefab("Laser");
        GameObject creator = Make("Creator");
        creator.AddComponent<WeaponL_BulletCreator>().weaponL_import = laser;
        Engine.Run(1f);
        Assert.Equal(8, Count("Laser(Clone)"));
        Assert.True(creator != null);
        Engine.Run(2.1f);
        Assert.True(creator == null);
        Assert.Equal(8, Count("Laser(Clone)"));
    }
}
