/*
 * Declares the animation UI's extension points as interfaces, each pairing an IsSupport test on a
 * type string or a shape element with a member that builds or returns something for that case: an
 * animation model, a display value for the trigger or shape kind, a parameter control or an
 * on-slide input control. The two controls report back through events.
 */
using BelraRio.Documents;
using System;
using System.Windows;

namespace BelraRio.Animations
{
	/// <summary>
	/// 由动画界面描述创建动画模型
	/// </summary>
	internal interface IAnimationModelCreator
	{
		bool IsSupport(string type);

		Animation Create(AnimationUIDescriptor descriptor);
	}

	/// <summary>
	/// 动画列表中触发方式的显示
	/// </summary>
	internal interface IAnimationEventDescriptor
	{
		bool IsSupport(string type);

		object Get();
	}

	/// <summary>
	/// 动画列表中目标图形种类的显示
	/// </summary>
	internal interface IShapeElementNameDescriptor
	{
		bool IsSupport(ShapeElement element);

		object Get(ShapeElement element);
	}

	/// <summary>
	/// 动画参数控件
	/// </summary>
	internal interface IAnimPropertyControl
	{
		FrameworkElement Content { get; }

		/// <summary>
		/// The control's parameters pass in and out as a single settable string.
		/// </summary>
		string Parameters { get; set; }

		event EventHandler ValueChanged;

		event EventHandler<PropertyInputedArgs> Inputed;

		void Add(string value, string text);

		void Clear();
	}

	internal interface IAnimPropertyControlCreator
	{
		bool IsSupport(string type);

		IAnimPropertyControl Create(string type);
	}

	/// <summary>
	/// 在幻灯片上输入动画参数的控件
	/// </summary>
	internal interface IInputPropertyControl
	{
		string Result { get; }

		FrameworkElement Control { get; }

		double ScaleRatio { get; set; }

		event EventHandler Completed;
	}

	internal interface IInputControlCreator
	{
		bool IsSupport(string type);

		IInputPropertyControl Create();
	}
}
