// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>
    /// Level 2, first part: the player stands in a meadow while the butterfly spawner flies 25 butterflies between
    /// three zones along found paths and birds land and leave; when the last butterfly is gone the count form follows.
    /// </summary>
    internal static class Level2ButterfliesScene
    {
        public static void Build()
        {
            var canvas = Levels.Base(ELevelCode.Level2);
            World.Sounds(World.Sounds(("butterfly", 2f)));
            PcRig.Build(canvas, Vector3.zero);

            var zones = new[]
            {
                Zone("ZoneLeft", new Vector3(-8f, 1f, 5f), new Vector3(4f, 2f, 4f)),
                Zone("ZoneMiddle", new Vector3(-2f, 1f, 10f), new Vector3(4f, 2f, 4f)),
                Zone("ZoneRight", new Vector3(4f, 1f, 5f), new Vector3(4f, 2f, 4f)),
            };
            var butterfly = EngineHost.CreateAsset(() =>
            {
                var prefab = Ui.Obj("Butterfly");
                prefab.AddComponent<Butterfly>();
                World.Drawn<MeshRenderer>(prefab);
                return prefab;
            });
            var spawner = Ui.Obj("Butterflies");
            Ui.Set(spawner.AddComponent<ButterflyPathfinding>(), ("zoneArray", zones), ("butterflySize", 0.5f));
            Ui.Set(spawner.AddComponent<ButterflySpawner>(), ("butterfly", butterfly));

            var bird = EngineHost.CreateAsset(() =>
            {
                var prefab = Ui.Obj("Bird");
                prefab.AddComponent<BirdsIdle>();
                World.Drawn<MeshRenderer>(prefab);
                return prefab;
            });
            var sky = new[] { Zone("SkyLeft", new Vector3(-20f, 10f, 15f), new Vector3(5f, 3f, 5f)), Zone("SkyRight", new Vector3(15f, 10f, 15f), new Vector3(5f, 3f, 5f)) };
            Ui.Set(Ui.Add<BirdSpawner>("Birds"), ("birdObject", bird), ("spawnZones", sky), ("spawnOnStart", true), ("overwriteScale", Vector3.one),
                ("birdZone", Zone("Lawn", new Vector3(-3f, 0.6f, 6f), new Vector3(6f, 1f, 4f))));
        }

        private static EntityZone Zone(string name, Vector3 corner, Vector3 size)
        {
            return Ui.Set(World.Thing(name, null, corner).AddComponent<EntityZone>(), ("gridWorldSize", size));
        }
    }
}
