/*
 * Checks that the shape-name descriptors loaded from the animation assembly give each kind of
 * shape element exactly one display name. A common shape whose PresetClass is Line is named apart
 * from other common shapes.
 */
using System.Linq;
using BelraRio.Animations;
using BelraRio.Documents;
using BelraRio.Framework;
using Xunit;

namespace Animations.Tests
{
    public class DescriptorTests
    {
        /// <summary>
        /// Runs once before any test of this class, so that GetAddIns can find the add-ins of the
        /// animation assembly.
        /// </summary>
        static DescriptorTests()
        {
            Env.Load(typeof(AnimDataChangeEventArgs).Assembly);
        }

        [Fact]
        public void EachKindOfShapeHasOneNameFromTheResources()
        {
            var elements = new ShapeElement[]
            {
                new CommonShapeElement { PresetClass = "Rectangle" }, new CommonShapeElement { PresetClass = "Line" }, new TextShapeElement(),
                new Picture(), new Video(), new Audio(), new Stipple(), new OleShapeElement(), new GroupShapeElement()
            };
            var descriptors = Env.GetAddIns<IShapeElementNameDescriptor>();

            // Single fails the test when no descriptor, or more than one, claims an element.
            var names = elements.Select(element => descriptors.Single(d => d.IsSupport(element)).Get(element));
            Assert.Equal(new object[] { "Shape", "Line", "Text", "Picture", "Video", "Audio", "Ink", "Embedded object", "Group" }, names);
        }
    }
}
