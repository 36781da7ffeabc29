using RecipeDatabaseClient.Cooking.Parameters;
using System;
using System.Collections.Generic;
using ComfortControl.Facade;
#if OTHER_APP_FRAMEWORK
using BrileRia.Core.CookAssistant.Instructions.CookAssistant.Instructions;
#endif
using static BrileRia.Core.CookAssistant.Instructions.CookAnimations;
using RecipeDatabaseClient.Models;
using State = ComfortControl.Facade.CookProcess.State;
using CCInstructions = ComfortControl.Facade.CookInstructions;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;


namespace BrileRia.Core.CookAssistant.Instructions
{
    public class CookControllerInstructions : CookInstructions
    {
        protected readonly bool GuidedCooking;
        private readonly List<CookInstruction> _all;

        private CookControllerInstruction ComfortWaitingInstruction { get; }
        public CookControllerInstruction ComfortConnectingInstruction { get; }
        public CookControllerInstruction ComfortConnectingDelayInstruction { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookControllerInstructions(bool guidedCooking)
        : base()
        {
            GuidedCooking = guidedCooking;
            Instruction ready = new BluetoothInstruction("Boil at high heat",
                TimeSpan.FromSeconds(CCInstructions.DefaultWaitForPressTime),
                new[]
                {
                    "Put a pot of water on the stove.",
                    "Then turn the heat to high.",
                    "First press the red button or tap the Start button."
                },
                "Cooking process can only",
                "be tracked when Bluetooth",
                "connected!",
                Animation.DCLidOpen);
            var pressed = new BluetoothInstruction("Boil at high heat",
                TimeSpan.FromSeconds(15),
                new[]
                {
                    "Put a pot of water on the stove.",
                    "Then turn the heat to high.",
                    "",
                    "",
                },
                "Cooking process can only",
                "be tracked when Bluetooth",
                "connected!",
                Animation.DCLidOpen);
            var heatUp = new BluetoothInstruction("Heating up",
                null,
                new[]
                {
                    "The heat up time is estimated and can vary",
                    "based on factors such as the size of the pot",
                    "and the temperature of the stovetop.",
                    "",
                },
                "",
                "Waiting for valve locking…",
                Animation.DCHeatingUp);
            var pressureBuildUp = new BluetoothInstruction("Boil at high heat",
                TimeSpan.FromMinutes(15),
                new[]
                {
                    "Boil for a moment",
                    "then reduce to medium heat."
                },
                "Waiting for pressure build-up…",
                "",
                Animation.DCHeatingUp);
            var boiling = new BluetoothInstruction("Boiling",
                TimeSpan.FromMinutes(15),
                new[]
                {
                    "",
                    ""
                },
                "Waiting for boiling…",
                "",
                Animation.DCCooking);
            var takeInUnder = new BluetoothInstruction("Take in under",
                TimeSpan.FromMinutes(10),
                new[]
                {
                    "If the Pressure Cooker Stovetop has",
                    "an integrated thermometer you may",
                    "remove it from the stove now.",
                    ""
                },
                "",
                "New recipe comes up automatically...",
                Animation.DCCooking);
            var softCooking = new BluetoothInstruction("Soft-cooking",
                TimeSpan.FromMinutes(1),
                new[]
                {
                    "Place the food on a plate.",
                    "Boil and reduce heat as per recipe.",
                },
                "Cooking time is tracked",
                "",
                Animation.DCCooking);
            var end = new BluetoothInstruction("Cooking time is over",
                null,
                new[]
                {
                    "Please take your food out of the pot",
                    "and enjoy!",
                    "",
                    "Please empty the pot."
                },
                "",
                "",
                Animation.DCDishing);

            //  Only add a delay after pressing the button if the user wanted to track the cooking process.
            if (GuidedCooking)
                ready.NextInstruction = new CookControllerInstruction(
                    "Simmering",
                    TimeSpan.FromSeconds(5),
                    new[]
                    {
                        "",
                        ""
                    },
                    "Waiting for communication with",
                    "the Pressure Cooker Stovetop…",
                    Animation.DCCooking,
                    State.Preheat
                )
                { Instruction = { NextInstruction = pressed } }.Instruction;
            else
                ready.NextInstruction = pressed;
            pressed.NextInstruction = heatUp;
            heatUp.NextInstruction = pressureBuildUp;
            pressureBuildUp.NextInstruction = boiling;
            boiling.NextInstruction = takeInUnder;
            takeInUnder.NextInstruction = softCooking;
            softCooking.NextInstruction = end;
            var waiting = new Instruction("Wait…",
                TimeSpan.FromSeconds(1),
                new[]
                {
                    "Wait for Hob and Pot to connect again!"
                },
                "Waiting for Hob",
                Animation.SandClockAnimated);

            ComfortConnectingInstruction = new CookControllerInstruction(
                "Boil in front of unlocked lid",
                waiting,
                new[]
                {
                    "Connect to your cooking pot because some cooking modes require it",
                    "or cancel to stop here"
                },
                "",
                "",
                Animation.DCLidOpen,
                State.Preheat);

            ComfortConnectingDelayInstruction = new CookControllerInstruction(
                "Boil in front of unlocked lid",
                waiting,
                new[]
                {
                    "Not connected to your cooking pot because some cooking modes require it"
                },
                "",
                "",
                Animation.DCLidOpen,
                State.PreheatTimeout);

            ComfortWaitingInstruction = new CookControllerInstruction(
                "Boil in front of unlocked lid",
                TimeSpan.FromSeconds(CCInstructions.DefaultWaitForPressTime),
                new[]
                {
                    "Waiting for hob to reconnect…"
                },
                "",
                "",
                Animation.DCPressButton,
                State.Preheat);
            _all = new List<CookInstruction>
            {
                new CookInstruction(CookInstruction.CookState.Initial, ready),
                new CookInstruction(CookInstruction.CookState.PressureRelease, heatUp),
                new CookInstruction(CookInstruction.CookState.Boiling, boiling),
                new CookInstruction(CookInstruction.CookState.TakeInUnder, takeInUnder),
                new CookInstruction(CookInstruction.CookState.SoftCooking, softCooking),
                new CookInstruction(CookInstruction.CookState.End, end)
            };
        }

        public override List<CookInstruction> AllInstructions => _all;

#if OTHER_APP_FRAMEWORK
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAnimation(Instruction currentInstruction, Instruction nextInstruction, CookControllerOrdinaryMessage.InstructionAnimation animation)
        {
            if (animation == null)
                return;
            if (currentInstruction != null)
                currentInstruction.CurrentAnimation = (Instruction.Animation)animation.Animation;
            if (nextInstruction != null)
                nextInstruction.NextAnimation = (Instruction.Animation)animation.Animation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetImage(Instruction instruction, CookControllerMessage.InstructionImage image)
        {
            if (instruction != null)
                instruction.Image = image?.Image;
        }

#endif
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SetLowerText(Instruction instruction, State state)
        {
            if (state != State.Block)
                return;
            if (instruction.CurrentAnimation == Animation.DCLidOpen)
                instruction.LowerText = "Waiting for stove to heat up…";
            else
                instruction.LowerText = "Waiting for rice recipe…";
        }
        
    }

    public class CookControllerInstruction : CookInstruction
    {
        public CookControllerInstruction(
            string upperText,
            Instruction secondInstruction,
            string[] descriptions,
            string currentInfo,
            string lowerText,
            Animation animation,
            State state)
            : base(
                CookState.WaitingController,
                new Instruction(upperText, secondInstruction, descriptions, currentInfo, lowerText))
        {
            CookProcessState = state;
            Instruction.CurrentAnimation = animation;
        }

        public CookControllerInstruction(
            string upperText,
            TimeSpan? timeout,
            string[] descriptions,
            string currentInfo,
            string lowerText,
            Animation animation,
            State state)
            : base(
                CookState.WaitingController,
                new Instruction(upperText, timeout, descriptions, currentInfo, lowerText))
        {
            CookProcessState = state;
            Instruction.CurrentAnimation = animation;
        }

        private State _cookProcessState = ComfortControl.Facade.CookProcess.State.Block;
        public State CookProcessState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            private get => _cookProcessState;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _cookProcessState = value;
        }
    }
}
