/*
 * Undo and redo use two static stacks of two-action commands, shared by every network and view in
 * the process. Element 0 of a command undoes it and element 1 redoes it. Undo pops a command, runs
 * element 0 and pushes it onto the redo stack; Redo does the reverse; recording a new command
 * clears the redo stack. The file also maps object types to view model classes and rounds PointF
 * values to Point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Hydro.MapView.Common
{
    /// <summary>
    /// 撤销/重做：每次 AddCommand 在撤销栈上压入一条命令（新增、删除、属性修改、视角），新命令清空重做栈。
    /// </summary>
    public static class MapObjectExtensions
    {
        static readonly Stack<Action[]> undoStack = new Stack<Action[]>();
        static readonly Stack<Action[]> redoStack = new Stack<Action[]>();

        static void Push(Action undo, Action redo)
        {
            undoStack.Push(new[] { undo, redo });
            // A new command recorded after some undos discards the undone commands, so Redo cannot
            // reapply them over changed state.
            redoStack.Clear();
        }
        public static void Undo()
        {
            if (undoStack.Count == 0) return;
            var command = undoStack.Pop();
            command[0]();
            redoStack.Push(command);
        }
        public static void Redo()
        {
            if (redoStack.Count == 0) return;
            var command = redoStack.Pop();
            command[1]();
            undoStack.Push(command);
        }

        /// <summary>"Add"：newObjs 为新增对象；"Remove"：newObjs 为已删除的对象</summary>
        public static void AddCommand(this MapViewNetWork net, string type, List<IBaseViewModel> oldObjs, List<IBaseViewModel> newObjs)
        {
            // The list is copied, so later changes to the caller's list do not change what the
            // command restores.
            var objs = newObjs.ToList();
            Action remove = () => net.Remove(objs);
            Action add = () =>
            {
                net.Nodes.AddRange(objs.OfType<NodeViewModel>());
                net.Links.AddRange(objs.OfType<LinkViewModel>());
                net.BuildRelation();
            };
            // For Add, undo removes the objects and redo re-adds them; for Remove the roles swap.
            // Any other type string records nothing.
            if (type == "Add") Push(remove, add);
            else if (type == "Remove") Push(add, remove);
        }
        /// <summary>一组对象的同一属性，旧值与新值按对象顺序对应</summary>
        public static void AddCommand<T>(this IEnumerable<IBaseViewModel> objs, string propertyName, List<T> oldValues, List<T> newValues)
        {
            var list = objs.ToList();
            var olds = oldValues.ToList();
            var news = newValues.ToList();
            Action<List<T>> set = values =>
            {
                for (int i = 0; i < list.Count; i++)
                    list[i].GetType().GetProperty(propertyName).SetValue(list[i], values[i]);
            };
            Push(() => set(olds), () => set(news));
        }
        public static void AddCommand(this IBaseViewModel obj, string propertyName, object oldValue, object newValue)
        {
            var property = obj.GetType().GetProperty(propertyName);
            Push(() => property.SetValue(obj, oldValue), () => property.SetValue(obj, newValue));
        }
        /// <summary>"Map"：视角（缩放、中心、平面旋转、俯视角）从 oldValue 变为 newValue，撤销时把旧视角写回 view；
        /// 编辑模式、正交、底图与着色等开关不属于视角，不随之撤销</summary>
        public static void AddCommand(this MapDimensions view, string type, MapDimensions oldValue, MapDimensions newValue)
        {
            // Copies are taken so that later changes to the live MapDimensions objects do not
            // alter the stored views.
            var olds = oldValue.Copy();
            var news = newValue.Copy();
            Action<MapDimensions> set = value =>
            {
                view.zoom = value.zoom;
                view.Center = value.Center;
                view.rotation = value.rotation;
                // Only these four fields are written; the rest of view keeps its current values.
                view.rotationF = value.rotationF;
            };
            Push(() => set(olds), () => set(news));
        }

        public static Type GetObjType(this MapViewEnum.MapObjectType type)
        {
            switch (type)
            {
                case MapViewEnum.MapObjectType.Junction: return typeof(JunctionViewModel);
                case MapViewEnum.MapObjectType.Reservoir: return typeof(ReservoirViewModel);
                case MapViewEnum.MapObjectType.Tank: return typeof(TankViewModel);
                case MapViewEnum.MapObjectType.Pipe: return typeof(PipeViewModel);
                case MapViewEnum.MapObjectType.Valve: return typeof(ValveViewModel);
                case MapViewEnum.MapObjectType.Repeater: return typeof(RepeaterViewModel);
                case MapViewEnum.MapObjectType.Meter: return typeof(MeterViewModel);
                case MapViewEnum.MapObjectType.Pump: return typeof(PumpViewModel);
                case MapViewEnum.MapObjectType.Nozzle: return typeof(NozzleViewModel);
                default: return null;
            }
        }
        public static Point ToPoint(this PointF p)
        {
            return Point.Round(p);
        }
    }
}
