// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using PC.Camera;
using PC.Movement;
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>
    /// The PC player of a world scene, facing +z: the body (PlayerController on a rigidbody capsule) carrying the camera
    /// rig (PlayerCamera following the eyes, PlayerLook, CameraBobbing, the Camera tagged MainCamera), PCInteractor with
    /// its crosshair, and the floor it stands on.
    /// </summary>
    internal static class PcRig
    {
        /// <summary>The layer of the body and what it carries, outside the ground, wall and ceiling masks (the Default layer).</summary>
        public const int PlayerLayer = 3;
        private const int DefaultLayers = 1;

        /// <summary>Builds the floor and the player standing at position; returns the body (what the scripts move and turn).</summary>
        public static Transform Build(Transform canvas, Vector3 position)
        {
            var floor = Ui.Add<BoxCollider>("Floor");
            floor.transform.position = new Vector3(0f, -0.5f, 0f);
            floor.size = new Vector3(200f, 1f, 200f);

            var body = Ui.Obj("Player");
            body.layer = PlayerLayer;
            body.transform.position = position;
            body.AddComponent<Rigidbody>();
            var capsule = body.AddComponent<CapsuleCollider>();
            var orientation = Ui.Obj("Orientation", body.transform).transform;
            var eyes = Ui.Obj("CameraHolder", body.transform).transform;
            var controller = body.AddComponent<PlayerController>();
            Ui.Set(controller, ("orientation", orientation), ("model", Ui.Obj("Model", body.transform).transform), ("capsuleCollider", capsule),
                ("cameraHolder", eyes), ("pMat", new PhysicsMaterial()), ("groundCheckSize", new Vector3(0.6f, 0.2f, 0.6f)),
                ("groundLayers", (LayerMask)DefaultLayers), ("wallLayers", (LayerMask)DefaultLayers), ("playerLayers", (LayerMask)DefaultLayers),
                ("wallCheckOffset", new Vector3(0f, 1f, 0f)), ("wallCheckSize", new Vector3(0.4f, 1f, 1f)),
                ("walkSpeed", 30f), ("sprintSpeed", 50f), ("jumpHeight", 5f));

            // The rig rides on the body, so a teleport that turns the body turns the view too (also with PlayerLook off).
            var rig = Ui.Add<PlayerCamera>("CameraRig", body.transform);
            rig.player = eyes;
            var look = Ui.Add<PlayerLook>("Look", rig.transform);
            Ui.Set(look, ("camera", look.transform), ("orientation", orientation));
            var bobbing = Ui.Add<CameraBobbing>("Bobbing", look.transform);
            var camera = Ui.Add<Camera>("Main Camera", bobbing.transform);
            camera.tag = "MainCamera";

            var crosshair = Ui.Image(canvas, "Crosshair", "Dot");
            Ui.Set(body.AddComponent<PCInteractor>(), ("_mainCamera", camera), ("_cameraAnchor", bobbing.transform), ("_crosshair", crosshair),
                ("_playerLook", look), ("_interactableSprite", new Sprite { name = "Hand" }), ("_uninteractableSprite", crosshair.sprite));
            return body.transform;
        }
    }
}
