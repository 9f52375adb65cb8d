/*
 * Shared constants: a layer index and the tag strings used to compare or assign GameObject tags.
 */
using UnityEngine;
using System;

namespace Util{
    public class Layer
    {
        public static readonly int Char = 9;
    }

    public class Tag
    {
        public static readonly string
             Untagged = "Untagged"
            , Respawn = "Respawn"
            , Finish = "Finish"
            , EditorOnly = "EditorOnly"
            , MainCamera = "MainCamera"
            , Player = "Player"
            , GameController = "GameController"
            , Item = "Item"
            , MovingPlatform = "MovingPlatform"
            ;

        /// <summary>
        /// This array holds seven of the named tags plus two extra literal entries; Item and
        /// MovingPlatform are not included.
        /// </summary>
        public static readonly string[] list = new string[]
        { Untagged, Respawn, Finish, EditorOnly, MainCamera, Player, GameController, "AAA/AAA", "AAA/BBB" }
        ;
    }
}
