using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrileRia.Core.CookAssistant.Assistants;
using static BrileRia.Core.CookAssistant.Instructions.CookAnimations;
using BrileRia.Services;
using BrileRia.Utils;
using Newtonsoft.Json;

namespace BrileRia.Core.CookAssistant
{
    public class Instruction
    {
        // Upper button
        public string UpperButtonTitle;

        // Lower button
        public string LowerButtonTitle;

        public bool UpperButtonVisible;
        public bool LowerButtonVisible;

        // Instruction text
        public string InstructionText;

        public bool InstructionTextVisible;

        // Icons inside instruction text
        public List<string> InstructionTextIcons;

        // Image in a specific area on the right (for now)
        public enum InstructionImage
        {
            None,
            ExclamationMark,
            StoveLevels,
            BluetoothButton
        }

        public InstructionImage Image;

        // Stop button
        public bool StopButtonVisible;

        // State text:
        // Most times, "LastControlAreaStatus?.Name" is used to let a zone say something about its level,
        // or - more generally - its setting/mode
        // With "StateText", this text can be overriden to show something else, e.g.
        // "Elektrische Kochplatte: Sechs"
        public string StateText;

        // Color of the area instruction text + animation card background
        public PortableColor Color;

        // Path in resources to animation
        public string AnimationPath;

        public bool AnimationVisible;

        // Animation
        [JsonIgnore]
        public Animation Animation
        {
            // Write-only and excluded from JSON. Setting it stores only the looked-up path, so the
            // chosen value survives serialization only as AnimationPath.
            set => AnimationPath = AnimationNames[value];
        }

        // top bar right text
        public string CookAssistantBarTextRight;

        // Title, duration, text lines and lower text of a timed step
        public string Title;

        public TimeSpan? Duration;

        public string[] Lines;

        public string LowerText;

        public Animation CurrentAnimation;

        // The step that follows this one
        public Instruction NextInstruction;

        public Instruction()
        {
        }

        public Instruction(string title, TimeSpan? duration, string[] lines, string lowerText, Animation animation)
            : this()
        {
            Title = title;
            Duration = duration;
            Lines = lines;
            LowerText = lowerText;
            // The displayed text is the lines joined by newlines, e.g. { "Stir", "Cover" } becomes
            // "Stir\nCover". A null array makes string.Join throw.
            InstructionText = string.Join("\n", lines);
            CurrentAnimation = animation;
            // Sets both the enum value and, through the setter, its resource path, so the two stay
            // in step.
            Animation = animation;
        }

        public Instruction(string title, TimeSpan? duration, string[] lines, string currentInfo, string lowerText)
            : this()
        {
            Title = title;
            Duration = duration;
            Lines = lines;
            // This overload sets StateText instead of an animation, leaving both animation fields
            // at their defaults.
            StateText = currentInfo;
            LowerText = lowerText;
            InstructionText = string.Join("\n", lines);
        }

        public Instruction(string title, Instruction secondInstruction, string[] lines, string currentInfo, string lowerText)
            : this(title, (TimeSpan?)null, lines, currentInfo, lowerText)
        {
            NextInstruction = secondInstruction;
        }
    }
}
