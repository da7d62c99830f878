/*
 * Holds a lazily created singleton of name sets read from a CSV. Membership in them turns depth of
 * field off or bloom on per device model, GPU model or OS name. LoadDofDisableInfomation downloads
 * and parses the file, and SetParameter only ever adds to the sets, so loading twice accumulates
 * entries. Until a load succeeds, IsEnableDof returns true and IsEnableBloom returns false for
 * every input.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Effect.CSVLoader
{
    public class DofDisableBloomEableInfomation
    {
        private static DofDisableBloomEableInfomation instance_;
        private HashSet<string> bloomEnableOSSet_  = new HashSet<string>();
        private HashSet<string> bloomEnableDeviceModelSet_  = new HashSet<string>();
        private HashSet<string> dofDisableDeviceModelSet_  = new HashSet<string>();
        private HashSet<string> dofDisableGpuModelSet_  = new HashSet<string>();
        private HashSet<string> dofDisableOSSet_ = new HashSet<string>();
        
        /// <summary>
        /// Created on first access and then reused for the rest of the run.
        /// </summary>
        public static DofDisableBloomEableInfomation Instance_
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new DofDisableBloomEableInfomation();
                }
                return instance_;
            }
        }

        /// <summary>
        /// A match in any one of the three disable sets turns depth of field off. The default
        /// string comparer makes the lookups exact and case-sensitive.
        /// </summary>
        public bool IsEnableDof(string deviceModelName, string gpuModelName, string osName)
        {
            Valdezo.Debug.Log.Debug("deviceModelName: " + deviceModelName+ ", GpuModelName: " + gpuModelName + ", osName: " + osName);
            if (dofDisableDeviceModelSet_.Contains(deviceModelName))
            {
                return false;
            }
            if (dofDisableGpuModelSet_.Contains(gpuModelName))
            {
                return false;
            }
            if (dofDisableOSSet_.Contains(osName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A match on either the device or the OS set is enough to enable bloom.
        /// </summary>
        public bool IsEnableBloom(string deviceModelName, string osName)
        {
            Valdezo.Debug.Log.Debug("deviceModelName: " + deviceModelName+ ", osName: " + osName);
            if (bloomEnableDeviceModelSet_.Contains(deviceModelName))
            {
                return true;
            }
            if (bloomEnableOSSet_.Contains(osName))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// loadEndAction runs after both a successful and a failed download. On failure the sets
        /// stay as they were, and the caller cannot tell the two outcomes apart.
        /// </summary>
        public void LoadDofDisableInfomation(System.Action loadEndAction)
        {
            
            string resultStr = string.Empty;
            Singleton<AssetDownloadManager>.Instance.GetCSVFile(
                resultByte =>
                {
                    resultStr = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(resultByte);
                    SetParameter(CsvUtility.CsvToList(resultStr));
                    if (loadEndAction != null)
                    {
                        loadEndAction();
                    }
                },
                () =>
                {
                    if (loadEndAction != null)
                    {
                        loadEndAction();
                    }
                },
                Valdezo.Utility.CSVFormat.DofDisableInfomation);
        }

       
        /// <summary>
        /// Each row is kind, category, name. When the kind is "bloom", only the os and device
        /// categories are stored. Any other kind goes to the DOF-disable sets for gpu, device or
        /// os. For example, a bloom row with category gpu is ignored, and unknown categories are
        /// skipped.
        /// </summary>
        private void SetParameter(List<string[]> value)
        {
            if (value == null || value.Count <= 0)
            {
                return;
            }

            for (int i = 0, max = value.Count; i < max; i++)
            {
                string[] oneRow = value[i];
                // Rows with fewer than three columns are skipped and do not stop the loop.
                if (oneRow == null || oneRow.Length <= 2)
                {
                    continue;
                }

                if (oneRow[0] == "bloom")
                {
                    if (oneRow[1] == "os")
                    {
                        bloomEnableOSSet_.Add(oneRow[2]);
                    }
                    else if (oneRow[1] == "device")
                    {
                        bloomEnableDeviceModelSet_.Add(oneRow[2]); 
                    }
                }
                else
                {
                    if (oneRow[1] == "gpu")
                    {
                        dofDisableGpuModelSet_.Add(oneRow[2]);
                    }
                    else if (oneRow[1] == "device")
                    {
                        dofDisableDeviceModelSet_.Add(oneRow[2]); 
                    }
                    else if (oneRow[1] == "os")
                    {
                        dofDisableOSSet_.Add(oneRow[2]); 
                    }
                }
            }
        }
    }
}
