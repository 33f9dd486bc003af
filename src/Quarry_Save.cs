/*
 * Keeps a quarry game's saved state in a single value-type struct held on a Unity component, and
 * records the quit time in that struct in whole seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Runtime.InteropServices;

public class Quarry_Save : MonoBehaviour {
    public quarryData currentData;
    /// <summary>
    /// Sequential layout fixes the field order, and the Unicode charset sets how the string is
    /// encoded, so the struct can be marshalled as one flat block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct quarryData
        {
            /// <summary>
            /// Holds the whole seconds written by setLastQuit.
            /// </summary>
            public long lastQuitTime;
            public int workers;
            public int mines;
            public int machines;
            public float collectedQuarryDirt;
            public float collectedOfflineDirt;
            public int deliveryYardCount;
            public int warehouseCount;
            public bool workerInfoView;
            public bool truckInfoView;
            public bool mineInfoView;
            public bool warehouseInfoView;
            public bool deliveryYardInfoView;
            public bool hasDemonSkin;
            public bool hasDiggerSkin;
            public bool hasFactorySkin;
            public bool hasNameCompany;
            public int demonSkinActive;
            public int diggerskinActive;
            public int factorySkinActive;
            /// <summary>
            /// ByValTStr stores the name inline as a fixed buffer of 50 characters, including the
            /// terminating null, so longer names are truncated when the struct is marshalled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string nameCompany;

        }

    public void setLastQuit()
    {
        // DateTime ticks are 100 ns each, so dividing by TicksPerSecond gives whole seconds since 1
        // January of year 1, in local time; sub-second remainder is dropped.
        currentData.lastQuitTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;

    }
    
}
