/*
 * Checks how an AnimationUIDescriptor, the pad's strings for type, parameter, duration, fire way,
 * repeat and sound, becomes an Animation. It also checks how AnimationParas reads and writes named
 * values in Paras. Create works the way the pad does: it asks every IAnimationModelCreator loaded
 * through Env and keeps the result of the last one that supports the type, or gives null when none
 * does. AddInTests builds its effects with Create.
 */
using System;
using System.Linq;
using BelraRio.Animations;
using BelraRio.Documents;
using BelraRio.Framework;
using Xunit;

namespace Animations.Tests
{
    public class ModelCreatorTests
    {
        static ModelCreatorTests()
        {
            Env.Load(typeof(AnimDataChangeEventArgs).Assembly);
        }

        // as AnimPad.CurrentAnimation picks the creator
        internal static Animation Create(AnimationUIDescriptor descriptor)
        {
            Animation animation = null;
            // The loop does not stop at the first match, so a later creator that supports the same
            // type overwrites the earlier result.
            foreach (IAnimationModelCreator creator in Env.GetAddIns<IAnimationModelCreator>())
            {
                if (creator.IsSupport(descriptor.Type))
                    animation = creator.Create(descriptor);
            }
            return animation;
        }

        [Fact]
        public void AnEffectsDescriptorBecomesAnAnimation()
        {
            var animation = Create(new AnimationUIDescriptor
            {
                Type = "Flyin", Parameter = "0,0.5", Duration = "2", FireWay = "AfterLast", RepeatMode = "3", Sound = "风铃"
            });

            Assert.Equal("Flyin", animation.Type);
            // The Parameter string is stored under the name dir.
            Assert.Equal("0,0.5", new AnimationParas(animation.Paras).GetValue("dir"));
            // moveSpeed 200 is present although the descriptor does not give it.
            Assert.Equal("200", new AnimationParas(animation.Paras).GetValue("moveSpeed"));
            // The duration string "2" becomes 2 seconds, and RepeatMode "3" becomes a count of 3.
            Assert.Equal(TimeSpan.FromSeconds(2), animation.Duration);
            Assert.Equal("AfterLast", animation.Condition.TriggerEvent);
            Assert.Equal(RepeatType.Count, animation.RepeatBehavior.Type);
            Assert.Equal(3, animation.RepeatBehavior.RepeatCount);
            Assert.Equal("风铃", animation.Sound.Name);
            // The creator gives each animation a non-empty ID of its own.
            Assert.False(string.IsNullOrEmpty(animation.ID));
        }

        [Fact]
        public void RepeatUntilTheSlideClosesAndNoRepeat()
        {
            // RepeatMode -1 means repeat until the slide closes.
            var untilClosed = Create(new AnimationUIDescriptor { Type = "Appear", Duration = "1", RepeatMode = "-1" });
            Assert.Equal(RepeatType.PageClosed, untilClosed.RepeatBehavior.Type);

            // An empty RepeatMode gives no RepeatBehavior at all, and a missing Sound gives a null
            // Sound.
            var noRepeat = Create(new AnimationUIDescriptor { Type = "Appear", Duration = "1", RepeatMode = "" });
            Assert.Null(noRepeat.RepeatBehavior);
            Assert.Null(noRepeat.Sound);
        }

        [Fact]
        public void AnEmptyParameterIsLeftOut()
        {
            // An empty Parameter leaves Paras empty, and GetValue on a missing name gives an empty
            // string, not null.
            var animation = Create(new AnimationUIDescriptor { Type = "Eraser", Parameter = "", Duration = "1", RepeatMode = "1" });

            Assert.Equal(string.Empty, animation.Paras);
            Assert.Equal(string.Empty, new AnimationParas(animation.Paras).GetValue("dir"));
            // an animation that has no parameters at all
            Assert.Equal(string.Empty, new AnimationParas(null).GetValue("dir"));
        }

        [Fact]
        public void ParametersAreReadAndReplacedByName()
        {
            // Setting dir a second time replaces it in place. GetValues then lists 1,0 first and
            // 200 second, in the order the names were first set.
            var paras = new AnimationParas(string.Empty);
            paras.SetValue("dir", "0.5,1");
            paras.SetValue("moveSpeed", "200");
            paras.SetValue("dir", "1,0");

            Assert.Equal("200", paras.GetValue("moveSpeed"));
            Assert.Equal(new[] { "1,0", "200" }, AnimationParas.GetValues(paras.ToString()));
        }
   
        [Fact]
        public void EveryOfferedEffectHasOneModelCreatorAndOneCoreCreator()
        {
            var models = Env.GetAddIns<IAnimationModelCreator>();
            var cores = Env.GetAddIns<IAnimationCoreCreator>();
            var types = Env.GetAddIns<IAnimationDescriptor>().Select(d => d.Type).ToList();

            // The descriptors hold 18 distinct types. The loop still checks every entry,
            // duplicates included.
            Assert.Equal(18, types.Distinct().Count());
            foreach (string type in types)
            {
                // Each type must have exactly one model creator, and the animation it builds
                // exactly one core creator.
                Assert.Single(models, m => m.IsSupport(type));
                Animation animation = Create(new AnimationUIDescriptor { Type = type, Duration = "1", RepeatMode = "1" });
                Assert.Single(cores, c => c.IsSupport(animation));
            }
        }

        [Fact]
        public void ThePathDrawnOnTheSlideBecomesThePathsData()
        {
            var animation = Create(new AnimationUIDescriptor { Type = "Path", Parameter = "||10,20|30,40|50,60", Duration = "1", RepeatMode = "1" });

            // The path text is kept unchanged under the name data.
            Assert.Equal("||10,20|30,40|50,60", new AnimationParas(animation.Paras).GetValue("data"));
        }

        [Fact]
        public void TextFallsInFromTheTop()
        {
            var animation = Create(new AnimationUIDescriptor { Type = "TextFalling", Duration = "1", RepeatMode = "1" });

            Assert.Equal("TextFalling", animation.Type);
            // With no Parameter given, TextFalling gets dir 0.5,0 and moveSpeed 200.
            Assert.Equal("0.5,0", new AnimationParas(animation.Paras).GetValue("dir"));
            Assert.Equal("200", new AnimationParas(animation.Paras).GetValue("moveSpeed"));
        }
    }
}
