/*
 * Shared helpers for the animation module. MakeSource turns a path relative to this assembly into
 * a pack URI through MakePackUri and caches the frozen bitmap under the lower-cased path, so
 * repeated thumbnail requests reuse one image. The remaining helpers register storyboard target
 * names on an element and search a slide's layers, including nested groups, for a shape by element
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    static class AnimationHelper
    {
        public static Uri MakePackUri(string relativeFile)
        {
            StringBuilder uriString = new StringBuilder();
            uriString.Append("pack://application:,,,/" + AssemblyShortName +
                ";component/" + relativeFile);
            return new Uri(uriString.ToString(), UriKind.RelativeOrAbsolute);
        }

        public static ImageSource MakeSource(string file)
        {
            // Lower-casing makes the cache key case-insensitive, and the lower-cased path is also
            // the one placed in the URI.
            file = file.ToLower();
            ImageSource source;
            if (!images.TryGetValue(file, out source))
            {
                Uri pu = MakePackUri(file);
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = pu;
                img.EndInit();
                // Freezing makes the image read-only and usable from threads other than the one
                // that created it.
                img.Freeze();
                source = img;
                images.Add(file, source);
            }
            return source;
        }

        static string assemblyShortName;

        static string AssemblyShortName
        {
            get
            {
                if (assemblyShortName == null)
                {
                    // Computed once and then cached. Assembly.ToString returns the full display
                    // name, whose text before the first comma is the simple name.
                    System.Reflection.Assembly a = typeof(AnimationHelper).Assembly;

                    // Pull out the short name.
                    assemblyShortName = a.ToString().Split(',')[0];
                }

                return assemblyShortName;
            }
        }

        static Dictionary<string, ImageSource> images = new Dictionary<string, ImageSource>();

        #region Util方法

        /// <summary>
        /// 注册Animation的Target元素名,并保证同名的Target元素唯一
        /// </summary>
        /// <param name="element"></param>
        /// <param name="animName"></param>
        /// <param name="o"></param>
        internal static void RegisterAnimationName(this FrameworkElement element, string animName, object o)
        {
            // RegisterName throws when the name is already registered, so any existing
            // registration is removed first and the newest object wins.
            if (element.FindName(animName) != null)
            {
                element.UnregisterName(animName);
            }

            element.RegisterName(animName, o);
        }


        /// <summary>
        /// 在指定的Slide上搜索元素
        /// </summary>
        /// <param name="id"></param>
        /// <param name="slide"></param>
        /// <returns></returns>
        internal static IShape GetShape(string id, IShapeSlide slide)
        {
            // Flattens each layer's top-level shapes in layer order. Members of group shapes are
            // reached by the recursive overload.
            IEnumerable<IShape> shapes = slide.Layers.SelectMany(l => l.Shapes, (l, s) => { return s; });
            return GetShape(id, shapes);
        }


        /// <summary>
        /// Depth-first search that returns the first shape whose element ID matches. A group's own
        /// ID is checked before its members, and null means no match at any depth.
        /// </summary>
        internal static IShape GetShape(string id, IEnumerable<IShape> shapes)
        {
            foreach (var shape in shapes)
            {
                if (shape.Element.ID == id)
                {
                    return shape;
                }
                else if (shape is IGroupShape)
                {
                    var group = shape as IGroupShape;
                    IShape s = GetShape(id, group.Shapes);
                    if (s != null)
                    {
                        return s;
                    }
                }
            }

            return null;
        }

        internal static bool EnsureShapeNotDisposed(IShape shape)
        {
            return (shape != null && shape.Element != null) ? true : false;
        }
        #endregion
    }
}
