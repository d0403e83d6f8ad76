using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Example
{
    /// <summary>
    /// The assets the scene refers to: the inventory items (IDs 0..107), the blocks Building places
    /// and their previews, and the other prefabs and materials. Made once as engine prefabs
    /// (Engine.MakePrefab) and registered under their Resources paths; they survive a scene load.
    /// </summary>
    public static partial class SceneBuilder
    {
        /// <summary>
        /// Inventory item names by ID: the prefs key each item's count is kept under. The IDs the
        /// scripts name are fixed (DESIGN.md); the building pieces are named after their blocks.
        /// </summary>
        public static readonly string[] ItemNames =
        {
            "Hook", "Hammer", "Axe", "Wood", "BigWood", "Leaves", "PalmBob", "Metal", "Potato", "Ropes",          // 0
            "WaterBob", "Spear", "FishRog", "Floor", "Roof", "Column", "Fence", "Wall", "Palm", "Stairs",         // 10
            "WaterFilter", "Cooking", "Sawmill", "FishTrap", "Coconut", "WaterSea", "WaterClear", "FishCatched", "Fish", "PotatoCooked", // 20
            "SharkMeat", "SharkCooked", "Torch", "Mill", "Defense", "Bridge", "Hoist", "Table", "Chair", "Chest",  // 30
            "Lamp", "Door", "SpearBoo", "Window", "DevilHook", "Antenna", "Parachute", "Flag", "BoatHouse", "BoatHouseTop", // 40
            "Sail", "AnimalSkin", "Gun", "Meal", "Generator", "Bread", "Bed", "Anchor", "Shelf", "Plant",          // 50
            "Engine", "Bullets", "Crowbar", "Rifle", "WallWindow", "WallDoor", "RoofCorner", "StairsBig", "Pillar", "FenceHigh", // 60
            "Barrel", "Portal", "AnimalMeat", "AnimalMeatCooked", "Knife", "Bandage", "Pumpkin", "Candle", "Grave", "Scarecrow", // 70
            "Unlocker", "Binocular", "Deco82", "Deco83", "Deco84", "Deco85", "Deco86", "Deco87", "Deco88", "Deco89", // 80
            "Deco90", "Deco91", "Deco92", "Deco93", "Deco94", "Deco95", "Deco96", "Deco97", "Deco98", "Deco99",    // 90
            "Deco100", "Deco101", "Deco102", "Pier", "Deco104", "Deco105", "Deco106", "CellarDoor",                // 100
        };

        /// <summary>
        /// Building piece index (Building.ChangeCurrentBuilding) to the item ID that selects it, as
        /// Inventory.ItemPanelSelect's switch has it. A piece is named after its item.
        /// </summary>
        public static readonly int[] PieceItems =
        {
            13, 14, 15, 17, 19, 21, 20, 16, 23, 22, 18, 33, 34, 35, 36, 37, 38, 39, 40, 41, 43, 46, 47, 48, 49,
            50, 52, 54, 56, 57, 58, 59, 60, 64, 65, 66, 67, 68, 69, 70, 71, 76, 77, 78, 79,
            82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105, 106, 107,
        };

        public static string PieceName(int piece) => ItemNames[PieceItems[piece]];

        /// <summary>Item tags the stations read.</summary>
        static readonly Dictionary<string, string> ItemTags = new Dictionary<string, string>
        {
            ["FishCatched"] = "FishOb", ["Potato"] = "PotatoOb", ["SharkMeat"] = "SharkOb", ["AnimalMeat"] = "MeatOb",
            ["PalmBob"] = "MillOb", ["BigWood"] = "SawOb", ["WaterSea"] = "WaterOb",
        };

        static ObjectSorts SortOf(string piece)
        {
            switch (piece)
            {
                case "Floor": case "FishTrap": return ObjectSorts.foundation;
                case "Roof": case "RoofCorner": return ObjectSorts.roof;
                case "Wall": case "Column": case "WallWindow": case "WallDoor": case "Window": case "Door": case "Pillar": return ObjectSorts.wall;
                case "Stairs": case "StairsBig": return ObjectSorts.ladder;
                case "Defense": return ObjectSorts.defense;
                case "Bridge": case "Pier": return ObjectSorts.bridge;
                case "Hoist": return ObjectSorts.hoist;
                case "Fence": case "FenceHigh": return ObjectSorts.fence;
                default: return ObjectSorts.decoration;
            }
        }

        /// <summary>What a deleted block gives back (DestroyCraft): leaves, scrap, log, ropes, wood.</summary>
        static int[] RefundOf(string piece)
        {
            switch (piece)
            {
                case "Floor": return new[] { 0, 0, 1, 1, 2 };
                case "Cooking": case "WaterFilter": case "Mill": return new[] { 0, 2, 0, 0, 2 };
                case "Sawmill": case "Gun": case "Generator": case "Portal": return new[] { 0, 3, 1, 0, 2 };
                case "Roof": return new[] { 4, 0, 0, 1, 2 };
                default: return new[] { 0, 0, 0, 1, 2 };
            }
        }

        /// <summary>Every prefab the scene and the scripts use (made once, see Prefabs()).</summary>
        public class PrefabSet
        {
            public GameObject[] items;
            public Dictionary<string, GameObject> blocks = new Dictionary<string, GameObject>();
            public Dictionary<string, GameObject> slotItems = new Dictionary<string, GameObject>();
            public GameObject[] previews;
            public GameObject hook, hookDevil, floatRod, waterBomb, blood, sparks, woodHit, woodSparks, coconut, palmTree;
            public GameObject[] floatItems;
            public GameObject craftPanel, craftResource;
            public Material previewRed, previewGreen;
        }

        static PrefabSet prefabs;

        /// <summary>
        /// The prefabs, made on the first call and again whenever the engine has dropped them
        /// (Engine.Reset between tests): they are still valid while Resources holds our Floor.
        /// </summary>
        public static PrefabSet Prefabs()
        {
            if (prefabs != null && prefabs.blocks["Floor"] && ReferenceEquals(Resources.Load("Prefabs/Floor"), prefabs.blocks["Floor"]))
                return prefabs;
            var p = new PrefabSet();
            p.previewRed = new Material { name = "PreviewRed" };
            p.previewGreen = new Material { name = "PreviewGreen" };
            Engine.RegisterResource("Materials/PreviewRed", p.previewRed);
            Engine.RegisterResource("Materials/PreviewGreen", p.previewGreen);

            // Inventory items: icon Image, a DragHandler, child 0 the count Text.
            p.items = new GameObject[ItemNames.Length];
            for (int id = 0; id < ItemNames.Length; id++)
            {
                string n = ItemNames[id];
                var go = New(n, null, ItemTags.TryGetValue(n, out var tag) ? tag : null);
                go.AddComponent<Image>().sprite = new Sprite { name = n };
                Txt("Count", go.transform);
                go.AddComponent<DragHandler>();
                p.items[id] = Prefab(go);
            }
            // What a station shows in its slot while it works: the raw item's look and tag, no
            // DragHandler (it is not the player's to drag).
            foreach (var kv in ItemTags)
            {
                var go = New(kv.Key + "Slot", null, kv.Value);
                go.AddComponent<Image>().sprite = new Sprite { name = kv.Key };
                Txt("Count", go.transform);
                p.slotItems[kv.Key] = Prefab(go);
            }

            p.blood = Prefab(Effect("Blood", 1f));
            p.sparks = Prefab(Effect("Sparks", 0.5f));
            p.woodHit = Prefab(Effect("WoodHit", 0.5f));
            p.woodSparks = Prefab(Effect("WoodSparks", 0.5f));

            p.hook = Prefab(Floating("HookThrown", true));
            p.hookDevil = Prefab(Floating("HookDevilThrown", true));
            p.floatRod = Prefab(Floating("RodFloat", false));

            // What floats by (FloatItemSpawner): named after the prefs key it counts under.
            p.floatItems = System.Array.ConvertAll(new[] { "Wood", "BigWood", "Leaves", "Metal", "Ropes", "Potato", "PalmBob", "Antenna" }, n =>
            {
                var go = New(n);
                go.AddComponent<BoxCollider>();
                go.AddComponent<Float>();
                return Prefab(go);
            });

            var coconut = New("CoconutFruit");
            coconut.AddComponent<BoxCollider>();
            coconut.AddComponent<Rigidbody>().useGravity = false;
            coconut.AddComponent<Float>();                               // a fallen coconut floats
            coconut.transform.localScale = Vector3.one * 0.2f;
            p.coconut = Prefab(coconut);

            var palm = New("PalmTreeNew", null, "Tree", 18);
            palm.transform.localScale = Vector3.one * 0.1f;
            var palmCollider = Box(palm, new Vector3(0.6f, 5, 0.6f), new Vector3(0, 2.5f, 0));    // the trunk, from its foot up
            palmCollider.material = new PhysicMaterial { staticFriction = 0.55f };   // a wood surface
            var palmBody = palm.AddComponent<Rigidbody>();
            palmBody.isKinematic = true;
            palm.AddComponent<AudioSource>();
            palm.AddComponent<Float>().enabled = false;                  // a felled tree floats
            var tree = palm.AddComponent<PalmTree>();
            tree.coconutPrefab = p.coconut;
            tree.coconutSpawnPoint = New("CoconutSpawn", palm.transform).At(0, 3, 0).transform;
            tree.chopping = new AudioClip { name = "Chopping" };
            tree.treeFall = new AudioClip { name = "TreeFall" };
            p.palmTree = Prefab(palm);
            Engine.RegisterResource("Prefabs/PalmTreeNew", p.palmTree);

            var bomb = New("WaterBomb", null, "WaterBomb");
            bomb.AddComponent<BoxCollider>().isTrigger = true;
            bomb.AddComponent<Rigidbody>().useGravity = false;
            var wb = bomb.AddComponent<WaterBomb>();
            wb.meshBomb = New("Mesh", bomb.transform).AddComponent<MeshRenderer>();
            wb.bombFx = New("BombFx", bomb.transform, active: false);
            p.waterBomb = Prefab(bomb);

            // The craft menu's panel (0 icon, 1 name, 2 resource row, 3 craft button) and a
            // resource label (an icon whose child 0 has the "held / cost" Text).
            var panel = New("CraftItem");
            panel.AddComponent<Image>();
            Img("Icon", panel.transform);
            Txt("Name", panel.transform);
            New("Resources", panel.transform);
            var craft = Img("CraftButton", panel.transform).gameObject;
            craft.AddComponent<EventTrigger>();
            Txt("Label", craft.transform, "Craft");
            p.craftPanel = Prefab(panel);
            var res = New("Resource");
            res.AddComponent<Image>();
            var count = Txt("Count", res.transform);
            count.gameObject.AddComponent<ResourceUpdate>();
            p.craftResource = Prefab(res);

            // Blocks under Resources "Prefabs/<name>" and their build previews, by piece index.
            p.previews = new GameObject[PieceItems.Length];
            for (int i = 0; i < PieceItems.Length; i++)
            {
                string n = PieceName(i);
                var block = Block(n, p);
                p.blocks[n] = Prefab(block);
                Engine.RegisterResource("Prefabs/" + n, p.blocks[n]);
                p.previews[i] = Prefab(Preview(n));
            }
            prefabs = p;
            return p;
        }

        static GameObject Prefab(GameObject go) { Engine.MakePrefab(go); return go; }

        /// <summary>An effect that removes itself (blood, sparks, wood hits).</summary>
        static GameObject Effect(string name, float despawn)
        {
            var go = New(name);
            go.AddComponent<WoodImpactScript>().despawnTime = despawn;
            return go;
        }

        /// <summary>A thrown hook or fishing float: it flies (Rigidbody) and then floats.</summary>
        static GameObject Floating(string name, bool isHook)
        {
            var go = New(name);
            go.transform.localScale = Vector3.one * 0.2f;
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<Rigidbody>();
            go.AddComponent<Float>().isHook = isHook;
            return go;
        }

        /// <summary>
        /// Where a piece of a sort stands above the aim point, its box, and the box of its
        /// neighbour check (the preview's child collider), so that PreviewObject's rules read
        /// right: a floor lies in the water; a wall stands on a floor's edge; a roof rests on
        /// walls; a decoration stands on a floor; a defense or bridge lies in the water next to a
        /// floor; a fence touches one block.
        /// </summary>
        static (float y, Vector3 size, Vector3 neighbours) Shape(ObjectSorts sort)
        {
            switch (sort)
            {
                case ObjectSorts.foundation: return (0f, new Vector3(1.8f, 0.2f, 1.8f), new Vector3(2.2f, 0.4f, 2.2f));
                case ObjectSorts.wall: case ObjectSorts.ladder: return (1.15f, new Vector3(1.8f, 2f, 0.2f), new Vector3(2.2f, 2.6f, 2.2f));
                case ObjectSorts.roof: return (2.3f, new Vector3(1.8f, 0.2f, 1.8f), new Vector3(2.2f, 1f, 2.2f));
                case ObjectSorts.defense: case ObjectSorts.bridge: return (0f, new Vector3(1.8f, 0.2f, 1.8f), new Vector3(2.6f, 0.6f, 2.6f));
                case ObjectSorts.fence: return (0.5f, new Vector3(1.8f, 1f, 0.2f), new Vector3(0.1f, 0.1f, 0.1f));
                default: return (0.6f, new Vector3(0.9f, 1f, 0.9f), new Vector3(1.2f, 1.6f, 1.2f));
            }
        }

        /// <summary>
        /// A placed block: layer 9, a collider, a disabled DestroyCraft with what it gives back,
        /// and for the working pieces (stations, palm stand, portal, gun...) the pieces' scripts.
        /// </summary>
        static GameObject Block(string n, PrefabSet p)
        {
            GameObject go;
            switch (n)
            {
                case "Cooking": go = Cooking(n, p); break;
                case "Mill": go = Mill(n, p); break;
                case "Sawmill": go = Sawmill(n, p); break;
                case "WaterFilter": go = WaterFilter(n, p); break;
                case "FishTrap": go = FishTrap(n); break;
                case "Palm": go = PalmStand(n); break;
                case "Defense": go = Defense(n); break;
                case "Portal": go = RaftPortal(n); break;
                case "Pier": go = Pier(n); break;
                case "Floor":
                    go = New(n, null, "Foundation");
                    go.AddComponent<FoundationHP>();
                    Box(go, new Vector3(2, 0.2f, 2));
                    break;
                case "Gun": go = New(n, null, "Gun"); break;
                case "Generator": go = New(n, null, "Generator"); break;
                default: go = New(n); break;
            }
            SetLayer(go, 9);
            if (go.GetComponent<Collider>() == null) Box(go, Shape(SortOf(n)).size);
            go.AddComponent<MeshRenderer>().material = new Material { name = n };
            var r = RefundOf(n);
            var dc = go.AddComponent<DestroyCraft>();
            dc.leaves = r[0]; dc.scrap = r[1]; dc.log = r[2]; dc.ropes = r[3]; dc.wood = r[4];
            dc.enabled = false;
            return go;
        }

        /// <summary>
        /// A build preview named after its block: a trigger that gathers overlaps (PreviewObject),
        /// graphics whose renderers turn green or red, and for every sort but foundation a child
        /// collider that checks the neighbours.
        /// </summary>
        static GameObject Preview(string n)
        {
            // Layer 2 (ignore raycast): the aim ray passes through it, and PreviewObject does not
            // count its own parts (it counts layers 9 and 20). Each part is its own kinematic
            // body, so it gets its own trigger messages.
            var sort = SortOf(n);
            var shape = Shape(sort);
            var go = New(n, null, null, 2).At(0, shape.y, 0);
            Box(go, shape.size).isTrigger = true;
            go.AddComponent<Rigidbody>().isKinematic = true;
            var po = go.AddComponent<PreviewObject>();
            po.sort = sort;
            var graphics = New("Graphics", go.transform);
            New("Mesh", graphics.transform).AddComponent<MeshRenderer>();
            po.graphics = graphics.transform;
            var child = New("Neighbours", go.transform, null, 2);
            Box(child, shape.neighbours, sort == ObjectSorts.fence ? new Vector3(0, 2, 0) : Vector3.zero).isTrigger = true;
            child.AddComponent<Rigidbody>().isKinematic = true;
            var cpo = child.AddComponent<PreviewObject>();
            cpo.second = true;
            cpo.sort = po.sort;
            cpo.graphics = graphics.transform;
            po.childCollider = cpo;
            return go;
        }

        static void SetLayer(GameObject go, int layer)
        {
            go.layer = layer;
        }
    }
}
