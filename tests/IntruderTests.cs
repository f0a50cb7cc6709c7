/*
 * Checks intruders, kill rewards and walking customers. The first test plays the real timeline: an
 * intruder walks to a built carousel and blocks its output, a tap clears the block, and the same
 * object is reused for the next group. The second calls IntruderKilled directly and traces each
 * reward. The third steps single frames to follow one customer from its mine shaft through its
 * stops and back home. It also checks that a soft reset deactivates every customer.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Gameplay.Customers;
using Common.Managers;
using Example;
using Example.Scenes;
using Gameplay.Customers;
using Gameplay.Intruders;
using Gameplay.Upgrades.GeneratorVisualization;
using Managers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class IntruderTests : GameTest
    {
        [Fact]
        public void AnIntruderBlocksABuiltBuildingUntilItIsTapped()
        {
            Start();
            for (int i = 0; i < 5; i++)
            {
                Player.Click("TapGenerator");
            }

            Player.Click("BuildingModeTab");
            Player.Click("CarouselBuy");
            Player.Click("BuildingModeTab");
            // Fifteen seconds is enough for the first intruder to reach the carousel, ending
            // within 0.11 of its destination.
            Player.Play(15f);

            IntruderLogic intruder = Object.FindObjectOfType<IntruderLogic>();
            Animator sign = Object.FindObjectOfType<IncomeBlockedVisualization>().GetComponent<Animator>();
            Transform destination = Get<GameManager>().generatorReferences["Carousel"].visualizationConfig.generatorPositionHolder.intruderDestinationTransform;
            Assert.InRange(Vector3.Distance(destination.position, intruder.transform.position), 0f, 0.11f);
            Assert.True(Get<GeneratorManager>().configs["Carousel"].blockedOutputByIntruder);
            Assert.True(sign.GetBool("Blocked"));
            ParticleSystem particles = Object.FindObjectOfType<BuildingGeneratorAnimation>().GetComponentInChildren<ParticleSystem>();
            Assert.False(particles.isPlaying);

            // Tapping the intruder deactivates it and undoes each blocked effect. It also adds one
            // to the NPC tap count.
            Assert.True(Player.Click("Intruder"));
            Assert.False(intruder.gameObject.activeSelf);
            Assert.False(Get<GeneratorManager>().configs["Carousel"].blockedOutputByIntruder);
            Assert.False(sign.GetBool("Blocked"));
            Assert.True(particles.isPlaying);
            Assert.Equal(1, Get<ShopManager>().tapsNpcsCount);

            // The next group, a minute later, reuses the dead one.
            Player.Play(61f);
            Assert.True(intruder.gameObject.activeSelf);
            // The reused intruder means only one IntruderLogic exists after the second group
            // arrives.
            Assert.Single(Object.FindObjectsOfType<IntruderLogic>());
        }

        [Fact]
        public void AKillPaysTheModelsRewards()
        {
            Start();
            CurrencyManager currency = Get<CurrencyManager>();
            ShopManager shop = Get<ShopManager>();
            IntrudersManager intruders = Get<IntrudersManager>();
            currency.AddPerSec(2);

            // 60 s of the income, 5 % of a mine shaft level.
            intruders.IntruderKilled(null);
            // One kill at 2 per second pays 2 × 60 = 120 and adds 0.05 to the shaft progress, with
            // no hard coins.
            Assert.Equal(120, currency.softCoins, 6);
            Assert.Equal(0.05f, shop.mineShaftLevelProgress, 4);
            Assert.Equal(0, currency.hardCoins);

            // The killing-monsters upgrade adds half; a sure drop gives 5 hard coins.
            shop.killingMonstersHardUpgradeLevel = 1;
            // The private drop chance is set to 1 so that the hard-coin drop is certain.
            Build.Set(intruders, "_hardDropChance", 1f);
            intruders.IntruderKilled(null);
            // With the upgrade, a kill pays 120 + 60 = 180, which brings the total from 120 to
            // 300.
            Assert.Equal(300, currency.softCoins, 6);
            Assert.Equal(5, currency.hardCoins);

            // Seventeen more kills make 19 in all, which gives 0.95 progress and still level 0.
            // The twentieth kill completes the level and resets the progress to 0.
            for (int i = 2; i < 19; i++)
            {
                intruders.IntruderKilled(null);
            }

            Assert.Equal(0, shop.mineShaftLevel);
            intruders.IntruderKilled(null);
            Assert.Equal(1, shop.mineShaftLevel);
            Assert.Equal(0f, shop.mineShaftLevelProgress);
        }

        [Fact]
        public void ACustomerWalksThreeStopsAndGoesHome()
        {
            Start();
            CustomersController controller = Object.FindObjectOfType<CustomersController>();
            // Frames are stepped one at a time until the controller has spawned its first
            // customer.
            while (controller.customersInstances.Count == 0)
            {
                Engine.Step(Player.FrameTime);
            }

            CustomerAgentLogic customer = controller.customersInstances[0];
            Vector3 home = customer.transform.position;
            Assert.Contains(home, Get<IntrudersManager>().mineShafts.Select(t => t.position));
            List<Vector3> destinations = Object.FindObjectsOfType<CustomersDestination>().Select(d => d.GetDestinationPoint()).ToList();
            GameObject graphics = customer.transform.GetChild(0).gameObject;
            Assert.Contains(customer.GetComponentInChildren<MeshRenderer>().material.name, new[] { "CustomerRed", "CustomerBlue", "CustomerGreen" });

            int stops = 0;
            // The frame cap stops the loop if the customer never finishes.
            for (int frame = 0; frame < 30 * 300 && customer.gameObject.activeSelf; frame++)
            {
                bool walking = graphics.activeSelf;
                Engine.Step(Player.FrameTime);
                // A stop is counted when the customer's graphics child turns inactive during a
                // frame. The customer must then stand on one of the destination points.
                if (walking && !graphics.activeSelf)
                {
                    stops++;
                    Assert.Contains(customer.transform.position, destinations);
                }
            }

            Assert.Equal(3, stops);
            Assert.False(customer.gameObject.activeSelf);
            Assert.Equal(home, customer.transform.position);
            // By the time the first customer is home, the controller is expected to hold between 2
            // and 8 instances.
            Assert.InRange(controller.customersInstances.Count, 2, 8);

            Get<CurrencyManager>().SoftReset();
            Assert.All(controller.customersInstances, c => Assert.False(c.gameObject.activeSelf));
        }
    }
}
