/*
 * Fallback model creator for a null or empty type, producing a bare Animation with no Type set.
 */
using System;
using BelraRio.Documents;
using BelraRio.Animations;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("")]
    class DefaultModelCreator : AnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return String.IsNullOrEmpty(type);
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            return new Animation();
        }
    }
}
