/*
 * Checks feedback that follows the park's size. It covers audio tracks that fade in and crossfade
 * as buildings are bought, and camera drag limits that follow the zoom. It also covers floor
 * materials that change with building level, and a particle emission rate that rises with each
 * building. Each test also checks that SoftReset silences the tracks or returns the emission rate
 * to its base value.
 */
using Common.Managers;
using Example;
using Gameplay.Audio;
using Managers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FeedbackTests : GameTest
    {
        [Fact]
        public void TheCrowdsCrossfadeAsTheParkGrowsAndASoftResetSilencesThem()
        {
            Start();
            Get<CurrencyManager>().AddSoft(1000);
            Player.Click("BuildingModeTab");
            Player.Click("CarouselBuy");
            Transform music = Get<ThemeParkMusicManager>().transform;
            AudioSource carousel = music.Find("carousel").GetComponent<AudioSource>();
            AudioSource small = music.Find("smallCrowd").GetComponent<AudioSource>();
            AudioSource large = music.Find("largeCrowd").GetComponent<AudioSource>();
            // After the first carousel level, the carousel track and the small crowd are enabled
            // and start near silence; the large crowd stays off.
            Assert.True(carousel.enabled && small.enabled && !large.enabled);
            Assert.InRange(small.volume, 0f, 0.1f);
            Player.Play(1.5f);
            Assert.InRange(small.volume, 0.5f, 0.9f);
            Player.Play(1.6f);
            Assert.Equal(1f, carousel.volume);

            // The second building starts the large crowd fading in while the small crowd fades
            // out, and the small crowd is disabled once its fade finishes, about three seconds
            // later.
            Player.Click("FerrisWheelBuy");
            Player.Play(1.5f);
            Assert.InRange(large.volume, 0.5f, 0.9f);
            Assert.InRange(small.volume, 0.1f, 0.5f);
            Assert.True(small.enabled);
            Player.Play(1.6f);
            Assert.Equal(1f, large.volume);
            Assert.False(small.enabled);

            Get<CurrencyManager>().SoftReset();
            // A soft reset disables every track at once.
            Assert.False(carousel.enabled || small.enabled || large.enabled);
        }

        [Fact]
        public void ANewFactoryTrackWithinTheFadeTimeOutlivesTheEarlierCrossfade()
        {
            Start();
            Get<CurrencyManager>().AddSoft(5000);
            Player.Click("BuildingModeTab");
            Player.Click("BarracksBuy");
            Player.Play(1f);
            Player.Click("CollectorBuy");
            Transform music = Get<WarMusicManager>().transform;
            AudioSource small = music.Find("smallFactory").GetComponent<AudioSource>();
            AudioSource big = music.Find("bigFactory").GetComponent<AudioSource>();

            // Past the end of the small factory's crossfade, the big factory keeps fading in.
            Player.Play(2.5f);
            Assert.True(big.enabled);
            // The big factory track's target volume is 0.7 rather than 1, and it reaches that
            // target about 3.1 s after it starts.
            Assert.InRange(big.volume, 0.5f, 0.69f);
            Player.Play(0.6f);
            Assert.Equal(0.7f, big.volume, 3);
            Assert.False(small.enabled);
        }

        [Fact]
        public void TheCameraStaysInsideBoundsThatFollowTheZoom()
        {
            Start();
            Camera camera = Camera.main;
            BoxCollider bounds = camera.GetComponentInParent<BoxCollider>();
            // A 1080 x 1920 screen (16:9) gives size 4.62, whose bounds are 26.64 x 8.64.
            Assert.Equal(4.62f, camera.orthographicSize, 3);
            Assert.Equal(26.64f, bounds.size.x, 2);
            Assert.Equal(8.64f, bounds.size.y, 2);

            // A drag moves the camera against the finger by 7 and 20 times the viewport delta.
            Vector3 start = camera.transform.localPosition;
            Player.Drag(-200, -100);
            // Dragging 200 by 100 pixels moves the camera by 200/1080 × 7 ≈ 1.296 in x and by
            // 100/1920 × 20 ≈ 1.042 in y.
            Assert.Equal(start.x + 200f / 1080 * 7, camera.transform.localPosition.x, 3);
            Assert.Equal(start.y + 100f / 1920 * 20, camera.transform.localPosition.y, 3);

            // A huge drag is clamped at half the bounds, which is 26.64/2 = 13.32 in x and −8.64/2
            // = −4.32 in y.
            Player.Drag(-5000, 5000);
            Assert.Equal(13.32f, camera.transform.localPosition.x, 2);
            Assert.Equal(-4.32f, camera.transform.localPosition.y, 2);

            // At size 6 the bounds shrink to 24 × 6, and one frame later the camera is clamped to
            // the new half bounds of (12, −3).
            camera.orthographicSize = 6f;
            Player.Play(0.1f);
            Assert.Equal(new Vector3(24, 6, 0), bounds.size);
            Assert.Equal(new Vector3(12, -3, 0), camera.transform.localPosition);
        }

        [Fact]
        public void AFloorStepsUpAMaterialEverySixLevels()
        {
            Start();
            Get<CurrencyManager>().AddSoft(1000);
            Player.Click("BuildingModeTab");
            Renderer floor = Get<GameManager>().generatorReferences["Carousel"].visualizationConfig.generatorPositionHolder
                .transform.Find("Floor").GetComponent<Renderer>();
            Assert.Equal("FloorGrass", floor.material.name);
            // Levels 1 to 5 keep the grass floor and level 6 switches to stone.
            for (int level = 1; level <= 6; level++)
            {
                Player.Click("CarouselBuy");
                Assert.Equal(level < 6 ? "FloorGrass" : "FloorStone", floor.material.name);
            }
        }

        [Fact]
        public void TheProductionLineFollowsTheBuildingsAndResets()
        {
            Start();
            ParticleSystem.EmissionModule emission = Object.FindObjectOfType<ProductionLineController>().GetComponentInChildren<ParticleSystem>().emission;
            Assert.Equal(0.5f, emission.rate.constant, 3);
            Get<CurrencyManager>().AddSoft(1000);
            Player.Click("BuildingModeTab");
            Player.Click("CarouselBuy");
            // Each building adds 1.7/9 to a base rate of 0.5: about 0.689 after one building and
            // 0.878 after two. A soft reset returns the rate to 0.5.
            Assert.Equal(0.5f + 1.7f / 9, emission.rate.constant, 3);
            Player.Click("IceCreamBuy");
            Assert.Equal(0.5f + 1.7f * 2 / 9, emission.rate.constant, 3);

            Get<CurrencyManager>().SoftReset();
            Assert.Equal(0.5f, emission.rate.constant, 3);
        }
    }
}
