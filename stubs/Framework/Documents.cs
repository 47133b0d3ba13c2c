// Stand-in for the host editor's documents: plain data, with no WPF type in their fields.
using System;
using System.Collections.Generic;
using System.Windows;

namespace BelraRio.Documents
{
    public class Animation
    {
        public Animation()
        {
            RepeatBehavior = new AnimationRepeat();
        }

        public string ID { get; set; }

        public string Type { get; set; }

        public TimeSpan Duration { get; set; }

        /// <summary>The ID of the shape element that is animated.</summary>
        public string TargetElement { get; set; }

        public AnimationCondition Condition { get; set; }

        /// <summary>The effect's parameters, as "name::value;;name::value;;".</summary>
        public string Paras { get; set; }

        public AnimationRepeat RepeatBehavior { get; set; }

        public Sound Sound { get; set; }
    }

    public class AnimationCondition
    {
        /// <summary>Beginning, AfterLast or WithLast.</summary>
        public string TriggerEvent { get; set; }
    }

    public class AnimationRepeat
    {
        public RepeatType Type { get; set; }

        public int RepeatCount { get; set; }

        public TimeSpan Duration { get; set; }
    }

    public enum RepeatType
    {
        Count,
        Duration,
        PageClosed,
        Forever
    }

    public class Sound
    {
        public string Name { get; set; }

        public bool IsStart { get; set; }

        public bool IsLoop { get; set; }

        public bool IsStopBefore { get; set; }
    }

    public class ShapeElement
    {
        public ShapeElement()
        {
            Properties = new ShapeProperties();
        }

        public string ID { get; set; }

        public ShapeProperties Properties { get; set; }

        public ShapeElement Clone()
        {
            return Helper.Clone(this);
        }
    }

    public class ShapeProperties
    {
        public ShapeProperties()
        {
            Transform = "1,0,0,1,0,0";
            Opacity = 1;
        }

        /// <summary>The placement on the slide, as a matrix string.</summary>
        public string Transform { get; set; }

        /// <summary>The order in which the shapes were made.</summary>
        public int Birth { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public Size Size
        {
            get { return new Size(Width, Height); }
            set { Width = value.Width; Height = value.Height; }
        }

        public double Opacity { get; set; }
    }

    public class CommonShapeElement : ShapeElement
    {
        /// <summary>The preset geometry, such as "Rectangle" or "Line".</summary>
        public string PresetClass { get; set; }
    }

    public class TextShapeElement : ShapeElement { }

    public class Picture : ShapeElement { }

    public class Video : ShapeElement { }

    public class Audio : ShapeElement { }

    public class Stipple : ShapeElement { }

    public class OleShapeElement : ShapeElement
    {
        public string ProgramID { get; set; }
    }

    public class GroupShapeElement : ShapeElement { }

    /// <summary>The slide's document.</summary>
    public class Slide
    {
        public Slide()
        {
            Animations = new List<Animation>();
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public Size Size
        {
            get { return new Size(Width, Height); }
        }

        public IList<Animation> Animations { get; private set; }
    }
}
