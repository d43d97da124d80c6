/*
 * Writes each channel's recorded automation to its own JSON file. Export loops over the recordings
 * and builds a per-channel file name from the base path, a one-based two-digit channel number and
 * the channel name. It serializes the sample list with JsonUtility and hands the text to an
 * injectable writer, which defaults to one that writes straight to disk.
 */
using TorlaNor.ralvaRaAnimations;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TorlaNor
{
    public class AutomationExporter : IAutomationExporter
    {
        private const string FILE_EXTENSION = ".dear";
        private IFileWriter fileWriter_;

        public AutomationExporter(IFileWriter fileWriter = null)
        {
            fileWriter_ = fileWriter ?? new FileWriter();
        }
        public void Export(List<IChannelAutomationRecording> channelAutomationRecordings, string path)
        {
            foreach (var channelAutomationRecording in channelAutomationRecordings)
            {
                ExportChannelAutomation(channelAutomationRecording, path);        
            }
        }

        private void ExportChannelAutomation(IChannelAutomationRecording channelAutomationRecording, string path)
        {
            // The zero-based ChannelNumber is shown one-based and padded to two digits: base
            // "/proj/mix", number 0 and name "Vox" give "/proj/mix_01_Vox.dear"; number 99 gives
            // "100", since D2 only sets a minimum width.
            var filepath = $"{path}_" 
                               + $"{channelAutomationRecording.ChannelNumber+1:D2}" 
                               + $"_";
            if (channelAutomationRecording.ChannelName.Equals(string.Empty)) {
                filepath += "untitled";
            }
            else {
                filepath += channelAutomationRecording.ChannelName;
            }
            filepath += FILE_EXTENSION;
            // JsonUtility writes the private serialized fields, so the output holds a "list" array
            // whose entries carry "timecode_" and "position_".
            var contents = JsonUtility.ToJson(channelAutomationRecording.Automations);
            fileWriter_.WriteToDisk(filepath, contents);
        }
    }

    public class FileWriter : IFileWriter
    {
        public void WriteToDisk(string path, string contents)
        {
            // WriteAllText creates the file or replaces an existing one.
            System.IO.File.WriteAllText(path, contents);
        }
    }
}
