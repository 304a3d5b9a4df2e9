/*
 * Exposes an assembly document's simulation data to the automation interface: five kinds of task
 * definition, scenarios that place those tasks on tracks at start times, and simulations built
 * from a configuration and a scenario. Every method resolves incoming ids through DocumentsHost
 * and ElementsHost and turns outgoing entities back into ids with ElementsHost.MakeElementId.
 * Values move between automation types and document types through the SmartReal, SmartInteger and
 * SmartFrame3D converters. Modifying methods run in one order: license check where present,
 * journal the call, CheckModifying, then change the document. Create methods then register the new
 * entity with a management operation and journal the returned id, while Get methods only read and
 * neither check nor journal.
 */
using System;
using System.Collections.Generic;

using ZalsaNia.Kernel.SX;

using ZalsaNia.Kernel.TX.Units;

using ZalsaNia.Kernel.DB;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.D3.Shapes;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.DB.Parameters;

using ZalsaNia.Kernel.SX.Protection;

using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Configurations;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Forces;
using ZalsaNia.Cad.Design.DB.Joints;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Cad.Design.DB.Simulations;
using ZalsaNia.Cad.Design.DB.Simulations.Operations;
using ZalsaNia.Cad.Design.DB.Simulations.Scenarios;
using ZalsaNia.Cad.Design.DB.Simulations.Tasks;

using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.Automating.Host.Exceptions;

namespace ZalsaNia.Cad.Design.Automating.Host
{
    /// <summary>
    /// Host object for work with simulations
    /// </summary>
    [ExceptionMappingBehavior]
    internal class HostSimulations : ISimulations
    {
        #region ISimulations Membres

        /// <summary>
        /// Gets task ids for given document
        /// </summary>
        /// <param name="inDocumentId"></param>
        /// <returns></returns>
        public List<ElementId> GetTasks(DocumentId inDocumentId)
        {
            // The list is created before the folder lookup so that a document without a tasks
            // folder yields an empty list rather than null.
            List<ElementId> result = new List<ElementId>();
            // The `as` cast turns a document that is not an AssemblyDocument into null, and that
            // null is what GetFolder receives.
            TasksFolderEntity folder = TasksFolderEntity.GetFolder(DocumentsHost.FindDocument(inDocumentId) as AssemblyDocument);
            // A missing folder means the document holds no tasks, so the empty list is returned at
            // once.
            if (folder == null)
            {
                return result;
            }
            // DeepEntities is walked rather than a flat child list, so tasks placed in nested
            // subfolders are collected too.
            foreach (var entity in folder.DeepEntities)
            {
                // The `is` test also matches every subclass, so rigid group, joints, forces,
                // visibility and grip tasks all pass, and any other entity in the folder is
                // skipped.
                if (entity is TaskDefinitionEntity)
                {
                    // Each entity is converted to an automation id; the result keeps the order in
                    // which DeepEntities yields the tasks.
                    result.Add(ElementsHost.MakeElementId(entity));
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the type of the task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <returns></returns>
        public TaskType GetTaskType(ElementId inElementId)
        {
            // The `as` cast gives null both when the id resolves to nothing and when it resolves
            // to an entity that is not a task definition; both cases return None below. The checks
            // that follow run top to bottom, so the first type that matches decides the result.
            TaskDefinitionEntity task = ElementsHost.FindElement(inElementId) as TaskDefinitionEntity;
            if (task == null)
            {
                // None tells the caller the id is not a task at all, which differs from Unknown
                // further down.
                return TaskType.None;
            }
            else if (task is RigidGroupDrivingTaskDefinitionEntity)
            {
                return TaskType.RigidGroupDrivingTask;
            }
            else if (task is JointsDrivingTaskDefinitionEntity)
            {
                return TaskType.JointsDrivingTask;
            }
            else if (task is ForcesDrivingTaskDefinitionEntity)
            {
                return TaskType.ForcesDrivingTask;
            }
            else if (task is VisibilityChangeTaskDefinitionEntity)
            {
                return TaskType.VisibilityChangeTask;
            }
            else if (task is GripChangeTaskDefinitionEntity)
            {
                return TaskType.GripChangeTask;
            }
            // Reached only by a task definition that matches none of the five known subclasses, so
            // the id is a task but of a kind this interface cannot describe.
            return TaskType.Unknown;
        }

        /// <summary>
        /// Gets the rigid group driving task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="outType">the driving type</param>
        /// <param name="outRigidGroupId">the rigid group</param>
        /// <param name="outDrivingFrame">the driving frame</param>
        /// <param name="outTimes">the driving parameter values (time in seconds)</param>
        /// <param name="outRotationsX">the driving parameter values (rotation on X in radians)</param>
        /// <param name="outRotationsY">the driving parameter values (rotation on Y in radians)</param>
        /// <param name="outRotationsZ">the driving parameter values (rotation on Z in radians)</param>
        /// <param name="outTranslationsX">the driving parameter values (translation on X in meters)</param>
        /// <param name="outTranslationsY">the driving parameter values (translation on Y in meters)</param>
        /// <param name="outTranslationsZ">the driving parameter values (translation on Z in meters)</param>
        /// <param name="outIsCirculars">indications that driving parameter values are circular</param>
        public void GetRigidGroupDrivingTask(ElementId inElementId,
                                             out RigidGroupDrivingType outType,
                                             out ElementId outRigidGroupId,
                                             out SmartFrame3D outDrivingFrame,
                                             out List<SmartReal> outTimes,
                                             out List<SmartReal> outRotationsX,
                                             out List<SmartReal> outRotationsY,
                                             out List<SmartReal> outRotationsZ,
                                             out List<SmartReal> outTranslationsX,
                                             out List<SmartReal> outTranslationsY,
                                             out List<SmartReal> outTranslationsZ,
                                             out List<bool> outIsCirculars)
        {
            // The direct cast throws InvalidCastException when the id names another entity type;
            // if the lookup yields null, the cast succeeds and the next line throws
            // NullReferenceException instead.
            RigidGroupDrivingTaskDefinitionEntity task = (RigidGroupDrivingTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // The document enum and the automation enum share member names but are different
            // types, so each value is mapped by hand. Any stored value other than the three named
            // members ends in the exception below instead of being passed on.
            switch (task.DrivingType)
            {
                case Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Direct:
                    outType = RigidGroupDrivingType.Direct;
                    break;
                case Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Conjoint:
                    outType = RigidGroupDrivingType.Conjoint;
                    break;
                case Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Conveyer:
                    outType = RigidGroupDrivingType.Conveyer;
                    break;
                default:
                    throw new Exception("Invalid driving type.");
            }
            // The rigid group entity the task drives is returned as an automation id.
            outRigidGroupId = ElementsHost.MakeElementId(task.RigidGroup);
            // The stored frame is converted to its automation form before it is handed out.
            outDrivingFrame = SmartFrame3DConverter.ToAutomating(task.DrivingFrame);
            // TimeHandles decides how many keyframes are read, and the other seven lists are read
            // at the same index i, so each of them must hold at least this many entries or the
            // indexer throws.
            int count = task.TimeHandles.Count;
            // Every output list gets the same capacity, since each receives exactly count entries.
            outTimes = new List<SmartReal>(count);
            outRotationsX = new List<SmartReal>(count);
            outRotationsY = new List<SmartReal>(count);
            outRotationsZ = new List<SmartReal>(count);
            outTranslationsX = new List<SmartReal>(count);
            outTranslationsY = new List<SmartReal>(count);
            outTranslationsZ = new List<SmartReal>(count);
            outIsCirculars = new List<bool>(count);
            // With two keyframes, for example, count is 2 and each of the eight lists ends with
            // two entries; index 1 of every list describes the same keyframe, so callers can zip
            // them back together.
            for (int i = 0; i < count; i++)
            {
                // Each handle wraps a document value in SmartObject, and only that wrapped value
                // is converted and returned.
                outTimes.Add(SmartRealConverter.ToAutomating(task.TimeHandles[i].SmartObject));
                outRotationsX.Add(SmartRealConverter.ToAutomating(task.RotationXHandles[i].SmartObject));
                outRotationsY.Add(SmartRealConverter.ToAutomating(task.RotationYHandles[i].SmartObject));
                outRotationsZ.Add(SmartRealConverter.ToAutomating(task.RotationZHandles[i].SmartObject));
                outTranslationsX.Add(SmartRealConverter.ToAutomating(task.TranslationXHandles[i].SmartObject));
                outTranslationsY.Add(SmartRealConverter.ToAutomating(task.TranslationYHandles[i].SmartObject));
                outTranslationsZ.Add(SmartRealConverter.ToAutomating(task.TranslationZHandles[i].SmartObject));
                // The circular flags are plain booleans and need no conversion.
                outIsCirculars.Add(task.IsCirculars[i]);
            }
        }

        /// <summary>
        /// Sets the rigid group driving task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="inType">the driving type</param>
        /// <param name="inRigidGroupId">the rigid group</param>
        /// <param name="inDrivingFrame">the driving frame</param>
        /// <param name="inTimes">the driving parameter values (time in seconds)</param>
        /// <param name="inRotationsX">the driving parameter values (rotation on X in radians)</param>
        /// <param name="inRotationsY">the driving parameter values (rotation on Y in radians)</param>
        /// <param name="inRotationsZ">the driving parameter values (rotation on Z in radians)</param>
        /// <param name="inTranslationsX">the driving parameter values (translation on X in meters)</param>
        /// <param name="inTranslationsY">the driving parameter values (translation on Y in meters)</param>
        /// <param name="inTranslationsZ">the driving parameter values (translation on Z in meters)</param>
        /// <param name="inIsCirculars">indications that driving parameter values are circular</param>
        public void SetRigidGroupDrivingTask(ElementId inElementId,
                                             RigidGroupDrivingType inType,
                                             ElementId inRigidGroupId,
                                             SmartFrame3D inDrivingFrame,
                                             List<SmartReal> inTimes,
                                             List<SmartReal> inRotationsX,
                                             List<SmartReal> inRotationsY,
                                             List<SmartReal> inRotationsZ,
                                             List<SmartReal> inTranslationsX,
                                             List<SmartReal> inTranslationsY,
                                             List<SmartReal> inTranslationsZ,
                                             List<bool> inIsCirculars)
        {
            // The license check runs first, so a caller without the allowed modules is refused
            // before anything is journaled or changed.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            // Journaling writes the call name and then every argument, in parameter order, only
            // while it is switched on.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "SetRigidGroupDrivingTask");
                Journaling.WriteArgument("inElementId", inElementId);
                // Enum arguments are written together with their type, unlike the other arguments.
                Journaling.WriteArgument("inType", typeof(RigidGroupDrivingType), inType);
                Journaling.WriteArgument("inRigidGroupId", inRigidGroupId);
                Journaling.WriteArgument("inDrivingFrame", inDrivingFrame);
                Journaling.WriteArgument("inTimes", inTimes);
                Journaling.WriteArgument("inRotationsX", inRotationsX);
                Journaling.WriteArgument("inRotationsY", inRotationsY);
                Journaling.WriteArgument("inRotationsZ", inRotationsZ);
                Journaling.WriteArgument("inTranslationsX", inTranslationsX);
                Journaling.WriteArgument("inTranslationsY", inTranslationsY);
                Journaling.WriteArgument("inTranslationsZ", inTranslationsZ);
                Journaling.WriteArgument("inIsCirculars", inIsCirculars);
            }
            // Because the call is journaled before this check, a call that is refused here still
            // appears in the journal.
            ApplicationHost.CheckModifying();
            // The same cast rules as in GetRigidGroupDrivingTask apply: a wrong entity type throws
            // InvalidCastException.
            RigidGroupDrivingTaskDefinitionEntity task = (RigidGroupDrivingTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // Reverse mapping from the automation enum to the document enum; a value outside the
            // three members, such as one cast from an arbitrary integer, throws and leaves the
            // task unchanged from this point on.
            switch (inType)
            {
                case RigidGroupDrivingType.Direct:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Direct;
                    break;
                case RigidGroupDrivingType.Conjoint:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Conjoint;
                    break;
                case RigidGroupDrivingType.Conveyer:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Conveyer;
                    break;
                default:
                    throw new Exception("Invalid driving type.");
            }
            // The cast fails when the id does not name a rigid group definition.
            task.RigidGroup = (RigidGroupDefinitionEntity)ElementsHost.FindElement(inRigidGroupId);
            // The frame is converted from its automation form before it is stored on the task.
            task.DrivingFrame = SmartFrame3DConverter.FromAutomating(inDrivingFrame);
            // Fresh lists are built with a null owner, filled, and then assigned as whole lists,
            // so the task's previous keyframes are replaced instead of being appended to.
            SmartRealHandleListInElement timeHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement rotationXHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement rotationYHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement rotationZHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement translationXHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement translationYHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement translationZHandles = new SmartRealHandleListInElement(null);
            BooleanListInElement isCirculars = new BooleanListInElement(null);
            // inTimes.Count alone sets the number of keyframes. Every other list is read at the
            // same index, so each must be at least that long; extra entries are ignored. With
            // three times and four X rotations, for example, only the first three rotations are
            // used.
            for (int i = 0; i < inTimes.Count; i++)
            {
                // Times are tagged with the Duration unit and converted against the task's own
                // document.
                timeHandles.Add(new SmartRealHandle(null, UnitType.Duration, SmartRealConverter.FromAutomating(inTimes[i], task.Document)));
                // The three rotation lists are tagged with the Angle unit.
                rotationXHandles.Add(new SmartRealHandle(null, UnitType.Angle, SmartRealConverter.FromAutomating(inRotationsX[i], task.Document)));
                rotationYHandles.Add(new SmartRealHandle(null, UnitType.Angle, SmartRealConverter.FromAutomating(inRotationsY[i], task.Document)));
                rotationZHandles.Add(new SmartRealHandle(null, UnitType.Angle, SmartRealConverter.FromAutomating(inRotationsZ[i], task.Document)));
                // The three translation lists are tagged with the Length unit.
                translationXHandles.Add(new SmartRealHandle(null, UnitType.Length, SmartRealConverter.FromAutomating(inTranslationsX[i], task.Document)));
                translationYHandles.Add(new SmartRealHandle(null, UnitType.Length, SmartRealConverter.FromAutomating(inTranslationsY[i], task.Document)));
                translationZHandles.Add(new SmartRealHandle(null, UnitType.Length, SmartRealConverter.FromAutomating(inTranslationsZ[i], task.Document)));
                isCirculars.Add(inIsCirculars[i]);
            }
            // The eight lists are only assigned after the loop has built every handle, so a
            // conversion that throws partway through the loop leaves the old lists on the task.
            task.TimeHandles = timeHandles;
            task.RotationXHandles = rotationXHandles;
            task.RotationYHandles = rotationYHandles;
            task.RotationZHandles = rotationZHandles;
            task.TranslationXHandles = translationXHandles;
            task.TranslationYHandles = translationYHandles;
            task.TranslationZHandles = translationZHandles;
            task.IsCirculars = isCirculars;
        }

        /// <summary>
        /// Creates a rigid group driving task
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inType">the driving type</param>
        /// <param name="inRigidGroupId">the rigid group</param>
        /// <param name="inDrivingFrame">the driving frame</param>
        /// <param name="inTimes">the driving parameter values (time in seconds)</param>
        /// <param name="inRotationsX">the driving parameter values (rotation on X in radians)</param>
        /// <param name="inRotationsY">the driving parameter values (rotation on Y in radians)</param>
        /// <param name="inRotationsZ">the driving parameter values (rotation on Z in radians)</param>
        /// <param name="inTranslationsX">the driving parameter values (translation on X in meters)</param>
        /// <param name="inTranslationsY">the driving parameter values (translation on Y in meters)</param>
        /// <param name="inTranslationsZ">the driving parameter values (translation on Z in meters)</param>
        /// <param name="inIsCirculars">indications that driving parameter values are circular</param>
        /// <returns>the element id of the task</returns>
        public ElementId CreateRigidGroupDrivingTask(DocumentId inDocumentId,
                                                     RigidGroupDrivingType inType,
                                                     ElementId inRigidGroupId,
                                                     SmartFrame3D inDrivingFrame,
                                                     List<SmartReal> inTimes,
                                                     List<SmartReal> inRotationsX,
                                                     List<SmartReal> inRotationsY,
                                                     List<SmartReal> inRotationsZ,
                                                     List<SmartReal> inTranslationsX,
                                                     List<SmartReal> inTranslationsY,
                                                     List<SmartReal> inTranslationsZ,
                                                     List<bool> inIsCirculars)
        {
            // The same license check as the Set method applies before any entity is created.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            // The journal records this call name along with every argument in parameter order.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "CreateRigidGroupDrivingTask");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inType", typeof(RigidGroupDrivingType), inType);
                Journaling.WriteArgument("inRigidGroupId", inRigidGroupId);
                Journaling.WriteArgument("inDrivingFrame", inDrivingFrame);
                Journaling.WriteArgument("inTimes", inTimes);
                Journaling.WriteArgument("inRotationsX", inRotationsX);
                Journaling.WriteArgument("inRotationsY", inRotationsY);
                Journaling.WriteArgument("inRotationsZ", inRotationsZ);
                Journaling.WriteArgument("inTranslationsX", inTranslationsX);
                Journaling.WriteArgument("inTranslationsY", inTranslationsY);
                Journaling.WriteArgument("inTranslationsZ", inTranslationsZ);
                Journaling.WriteArgument("inIsCirculars", inIsCirculars);
            }
            // The check runs after journaling and before the document is touched, so a refused
            // call creates no entity.
            ApplicationHost.CheckModifying();
            // The direct cast throws when the document is not an assembly document.
            AssemblyDocument document = (AssemblyDocument)DocumentsHost.FindDocument(inDocumentId);
            // The task is constructed against the document and is only registered with the task
            // management further down, once all its values are set.
            RigidGroupDrivingTaskDefinitionEntity task = new RigidGroupDrivingTaskDefinitionEntity(document, 0);
            switch (inType)
            {
                case RigidGroupDrivingType.Direct:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Direct;
                    break;
                case RigidGroupDrivingType.Conjoint:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Conjoint;
                    break;
                case RigidGroupDrivingType.Conveyer:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.RigidGroupDrivingType.Conveyer;
                    break;
                default:
                    throw new Exception("Invalid driving type.");
            }
            // The rigid group id must name a rigid group definition, or the cast throws.
            task.RigidGroup = (RigidGroupDefinitionEntity)ElementsHost.FindElement(inRigidGroupId);
            task.DrivingFrame = SmartFrame3DConverter.FromAutomating(inDrivingFrame);
            // The list building below follows the same steps as SetRigidGroupDrivingTask, with the
            // resolved document taking the place of task.Document.
            SmartRealHandleListInElement timeHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement rotationXHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement rotationYHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement rotationZHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement translationXHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement translationYHandles = new SmartRealHandleListInElement(null);
            SmartRealHandleListInElement translationZHandles = new SmartRealHandleListInElement(null);
            BooleanListInElement isCirculars = new BooleanListInElement(null);
            // inTimes.Count sets the keyframe count, and the other lists must be at least that
            // long.
            for (int i = 0; i < inTimes.Count; i++)
            {
                // Times use the Duration unit, rotations the Angle unit and translations the
                // Length unit, exactly as in the Set method.
                timeHandles.Add(new SmartRealHandle(null, UnitType.Duration, SmartRealConverter.FromAutomating(inTimes[i], document)));
                rotationXHandles.Add(new SmartRealHandle(null, UnitType.Angle, SmartRealConverter.FromAutomating(inRotationsX[i], document)));
                rotationYHandles.Add(new SmartRealHandle(null, UnitType.Angle, SmartRealConverter.FromAutomating(inRotationsY[i], document)));
                rotationZHandles.Add(new SmartRealHandle(null, UnitType.Angle, SmartRealConverter.FromAutomating(inRotationsZ[i], document)));
                translationXHandles.Add(new SmartRealHandle(null, UnitType.Length, SmartRealConverter.FromAutomating(inTranslationsX[i], document)));
                translationYHandles.Add(new SmartRealHandle(null, UnitType.Length, SmartRealConverter.FromAutomating(inTranslationsY[i], document)));
                translationZHandles.Add(new SmartRealHandle(null, UnitType.Length, SmartRealConverter.FromAutomating(inTranslationsZ[i], document)));
                isCirculars.Add(inIsCirculars[i]);
            }
            // The lists are assigned to the new task before it is added to the management.
            task.TimeHandles = timeHandles;
            task.RotationXHandles = rotationXHandles;
            task.RotationYHandles = rotationYHandles;
            task.RotationZHandles = rotationZHandles;
            task.TranslationXHandles = translationXHandles;
            task.TranslationYHandles = translationYHandles;
            task.TranslationZHandles = translationZHandles;
            task.IsCirculars = isCirculars;
            // GetOrCreateManagement supplies the task management of the document, creating it when
            // the document has none yet, and AddTask registers the finished task there.
            TasksManagementOperation.GetOrCreateManagement(document).AddTask(task);
            // The id is made only after registration, so it refers to the task as added to the
            // document.
            ElementId result = ElementsHost.MakeElementId(task);
            if (Journaling.IsOn)
            {
                // Writing the result with a null name records it as the return value of the
                // journaled call.
                Journaling.WriteArgument(null, result);
            }
            return result;
        }

        /// <summary>
        /// Gets the joints driving task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="outType">the driving type</param>
        /// <param name="outInterpolationType">the interpolation type</param>
        /// <param name="outTimes">the driving parameter values (time in seconds)</param>
        /// <param name="outJointIds">element ids of the joints</param>
        /// <param name="outValues">the driving parameter values of each joint</param>
        public void GetJointsDrivingTask(ElementId inElementId,
                                         out JointDrivingType outType,
                                         out JointDrivingInterpolationType outInterpolationType,
                                         out List<SmartReal> outTimes,
                                         out List<ElementId> outJointIds,
                                         out List<List<SmartReal>> outValues)
        {
            // A wrong entity type throws InvalidCastException here, just as in the rigid group
            // getter.
            JointsDrivingTaskDefinitionEntity task = (JointsDrivingTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // Joints tasks support only two driving types, Direct and Conjoint; any other stored
            // value throws.
            switch (task.DrivingType)
            {
                case Cad.Design.DB.Simulations.Tasks.JointDrivingType.Direct:
                    outType = JointDrivingType.Direct;
                    break;
                case Cad.Design.DB.Simulations.Tasks.JointDrivingType.Conjoint:
                    outType = JointDrivingType.Conjoint;
                    break;
                default:
                    throw new Exception("Invalid driving type.");
            }
            // Interpolation is mapped separately from the driving type across None, Linear and
            // Hermite; any other stored value throws.
            switch (task.InterpolationType)
            {
                case Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.None:
                    outInterpolationType = JointDrivingInterpolationType.None;
                    break;
                case Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.Linear:
                    outInterpolationType = JointDrivingInterpolationType.Linear;
                    break;
                case Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.Hermite:
                    outInterpolationType = JointDrivingInterpolationType.Hermite;
                    break;
                default:
                    throw new Exception("Invalid interpolation type.");
            }
            // The time list length is taken from TimeHandles alone.
            int count = task.TimeHandles.Count;
            outTimes = new List<SmartReal>(count);
            for (int i = 0; i < count; i++)
            {
                outTimes.Add(SmartRealConverter.ToAutomating(task.TimeHandles[i].SmartObject));
            }
            // Joint ids and value lists are parallel: entry k of outValues holds the values of
            // joint k in outJointIds.
            outJointIds = new List<ElementId>();
            outValues = new List<List<SmartReal>>();
            // Each JointDriving links one joint to its own list of value handles.
            foreach (var driving in task.Drivings)
            {
                outJointIds.Add(ElementsHost.MakeElementId(driving.Joint));
                // The inner list is sized to the keyframe count, but its actual length follows the
                // joint's stored handles, not count.
                List<SmartReal> values = new List<SmartReal>(count);
                // The values are read in stored order, so index j matches time j whenever the
                // joint holds one handle per keyframe.
                foreach (var handle in driving.DrivingValueHandles)
                {
                    values.Add(SmartRealConverter.ToAutomating(handle.SmartObject));
                }
                // One inner list is added per driving, keeping the two outputs the same length.
                outValues.Add(values);
            }
        }

        /// <summary>
        /// Sets the joints driving task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="inType">the driving type</param>
        /// <param name="inInterpolationType">the interpolation type</param>
        /// <param name="inTimes">the driving parameter values (time in seconds)</param>
        /// <param name="inJointIds">element ids of the joints</param>
        /// <param name="inValues">the driving parameter values of each joint</param>
        public void SetJointsDrivingTask(ElementId inElementId,
                                         JointDrivingType inType,
                                         JointDrivingInterpolationType inInterpolationType,
                                         List<SmartReal> inTimes,
                                         List<ElementId> inJointIds,
                                         List<List<SmartReal>> inValues)
        {
            // The same license check as the rigid group methods runs before journaling and
            // modification.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "SetJointsDrivingTask");
                Journaling.WriteArgument("inElementId", inElementId);
                Journaling.WriteArgument("inType", typeof(JointDrivingType), inType);
                Journaling.WriteArgument("inInterpolationType", typeof(JointDrivingInterpolationType), inInterpolationType);
                Journaling.WriteArgument("inTimes", inTimes);
                Journaling.WriteArgument("inJointIds", inJointIds);
                Journaling.WriteArgument("inValues", inValues);
            }
            ApplicationHost.CheckModifying();
            // The task must already exist and be a joints driving task, or the cast throws.
            JointsDrivingTaskDefinitionEntity task = (JointsDrivingTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            switch (inType)
            {
                case JointDrivingType.Direct:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.JointDrivingType.Direct;
                    break;
                case JointDrivingType.Conjoint:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.JointDrivingType.Conjoint;
                    break;
                default:
                    throw new Exception("Invalid driving type.");
            }
            // Interpolation is mapped after the driving type; an invalid value throws after
            // DrivingType has already been assigned.
            switch (inInterpolationType)
            {
                case JointDrivingInterpolationType.None:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.None;
                    break;
                case JointDrivingInterpolationType.Linear:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.Linear;
                    break;
                case JointDrivingInterpolationType.Hermite:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.Hermite;
                    break;
                default:
                    throw new Exception("Invalid interpolation type.");
            }
            // Time handles are rebuilt from scratch with the Duration unit and replace the task's
            // list as a whole.
            SmartRealHandleListInElement timeHandles = new SmartRealHandleListInElement(null);
            for (int i = 0; i < inTimes.Count; i++)
            {
                timeHandles.Add(new SmartRealHandle(null, UnitType.Duration, SmartRealConverter.FromAutomating(inTimes[i], task.Document)));
            }
            task.TimeHandles = timeHandles;
            // The driving list is built up in full and only then assigned, replacing every
            // previous joint driving.
            JointDrivingListInElement drivings = new JointDrivingListInElement(null);
            for (int i = 0; i < inJointIds.Count; i++)
            {
                // Each joint id must name a joint definition; the new driving is created with a
                // null owner and holds that joint.
                JointDriving driving = new JointDriving(null, (JointDefinitionEntity)ElementsHost.FindElement(inJointIds[i]));
                // The unit of each joint's values comes from the joint itself through
                // ActuatableType, so different joints in the same task can carry values in
                // different units.
                UnitType unit = driving.Joint.ActuatableType;
                SmartRealHandleListInElement values = new SmartRealHandleListInElement(null);
                // Each joint takes exactly inTimes.Count values, so inValues[i] must hold at least
                // that many. With 3 times and 2 joints, for example, inValues needs 2 inner lists
                // of 3 values each, giving 6 handles.
                for (int j = 0; j < inTimes.Count; j++)
                {
                    // Values are converted against the task's document and tagged with the joint's
                    // unit.
                    values.Add(new SmartRealHandle(null, unit, SmartRealConverter.FromAutomating(inValues[i][j], task.Document)));
                }
                driving.DrivingValueHandles = values;
                drivings.Add(driving);
            }
            // Assigning the whole list replaces the previous drivings in a single step.
            task.Drivings = drivings;
        }

        /// <summary>
        /// Creates a joints driving task
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inType">the driving type</param>
        /// <param name="inInterpolationType">the interpolation type</param>
        /// <param name="inTimes">the driving parameter values (time in seconds)</param>
        /// <param name="inJointIds">element ids of the joints</param>
        /// <param name="inValues">the driving parameter values of each joint</param>
        /// <returns>the element id of the task</returns>
        public ElementId CreateJointsDrivingTask(DocumentId inDocumentId,
                                                 JointDrivingType inType,
                                                 JointDrivingInterpolationType inInterpolationType,
                                                 List<SmartReal> inTimes,
                                                 List<ElementId> inJointIds,
                                                 List<List<SmartReal>> inValues)
        {
            // The create method follows the same order as the Set method: license, journal,
            // CheckModifying, then the document lookup.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "CreateJointsDrivingTask");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inType", typeof(JointDrivingType), inType);
                Journaling.WriteArgument("inInterpolationType", typeof(JointDrivingInterpolationType), inInterpolationType);
                Journaling.WriteArgument("inTimes", inTimes);
                Journaling.WriteArgument("inJointIds", inJointIds);
                Journaling.WriteArgument("inValues", inValues);
            }
            ApplicationHost.CheckModifying();
            // The document must be an assembly document, or the direct cast throws.
            AssemblyDocument document = (AssemblyDocument)DocumentsHost.FindDocument(inDocumentId);
            // The new joints task is configured fully before it is registered.
            JointsDrivingTaskDefinitionEntity task = new JointsDrivingTaskDefinitionEntity(document, 0);
            switch (inType)
            {
                case JointDrivingType.Direct:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.JointDrivingType.Direct;
                    break;
                case JointDrivingType.Conjoint:
                    task.DrivingType = Cad.Design.DB.Simulations.Tasks.JointDrivingType.Conjoint;
                    break;
                default:
                    throw new Exception("Invalid driving type.");
            }
            switch (inInterpolationType)
            {
                case JointDrivingInterpolationType.None:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.None;
                    break;
                case JointDrivingInterpolationType.Linear:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.Linear;
                    break;
                case JointDrivingInterpolationType.Hermite:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.JointDrivingInterpolationType.Hermite;
                    break;
                default:
                    throw new Exception("Invalid interpolation type.");
            }
            // Time handles are built with the Duration unit and converted against the resolved
            // document.
            SmartRealHandleListInElement timeHandles = new SmartRealHandleListInElement(null);
            for (int i = 0; i < inTimes.Count; i++)
            {
                timeHandles.Add(new SmartRealHandle(null, UnitType.Duration, SmartRealConverter.FromAutomating(inTimes[i], document)));
            }
            task.TimeHandles = timeHandles;
            JointDrivingListInElement drivings = new JointDrivingListInElement(null);
            // inJointIds.Count sets the number of drivings, and inValues must have at least as
            // many inner lists.
            for (int i = 0; i < inJointIds.Count; i++)
            {
                JointDriving driving = new JointDriving(null, (JointDefinitionEntity)ElementsHost.FindElement(inJointIds[i]));
                // Each joint's ActuatableType sets the unit of its value handles, as in
                // SetJointsDrivingTask.
                UnitType unit = driving.Joint.ActuatableType;
                SmartRealHandleListInElement values = new SmartRealHandleListInElement(null);
                for (int j = 0; j < inTimes.Count; j++)
                {
                    values.Add(new SmartRealHandle(null, unit, SmartRealConverter.FromAutomating(inValues[i][j], document)));
                }
                driving.DrivingValueHandles = values;
                drivings.Add(driving);
            }
            task.Drivings = drivings;
            // The task is registered with the document's task management only after its drivings
            // are set, and its id is then journaled and returned.
            TasksManagementOperation.GetOrCreateManagement(document).AddTask(task);
            ElementId result = ElementsHost.MakeElementId(task);
            if (Journaling.IsOn)
            {
                Journaling.WriteArgument(null, result);
            }
            return result;
        }

        /// <summary>
        /// Gets the forces driving task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="outInterpolationType">the interpolation type</param>
        /// <param name="outTimes">the driving parameter values (time in seconds)</param>
        /// <param name="outForceIds">element ids of the forces</param>
        /// <param name="outValues">the driving parameter values of each force</param>
        public void GetForcesDrivingTask(ElementId inElementId,
                                         out ForceDrivingInterpolationType outInterpolationType,
                                         out List<SmartReal> outTimes,
                                         out List<ElementId> outForceIds,
                                         out List<List<SmartReal>> outValues)
        {
            // A wrong entity type throws InvalidCastException when the cast runs.
            ForcesDrivingTaskDefinitionEntity task = (ForcesDrivingTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // Forces tasks carry only an interpolation type and no driving type; only None and
            // Hermite are mapped, and any other stored value throws.
            switch (task.InterpolationType)
            {
                case Cad.Design.DB.Simulations.Tasks.ForceDrivingInterpolationType.None:
                    outInterpolationType = ForceDrivingInterpolationType.None;
                    break;
                case Cad.Design.DB.Simulations.Tasks.ForceDrivingInterpolationType.Hermite:
                    outInterpolationType = ForceDrivingInterpolationType.Hermite;
                    break;
                default:
                    throw new Exception("Invalid interpolation type.");
            }
            // TimeHandles sets the length of the returned time list.
            int count = task.TimeHandles.Count;
            outTimes = new List<SmartReal>(count);
            for (int i = 0; i < count; i++)
            {
                outTimes.Add(SmartRealConverter.ToAutomating(task.TimeHandles[i].SmartObject));
            }
            outForceIds = new List<ElementId>();
            outValues = new List<List<SmartReal>>();
            // Force ids and value lists are parallel by index, the same layout as the joints
            // getter.
            foreach (var driving in task.Drivings)
            {
                outForceIds.Add(ElementsHost.MakeElementId(driving.Force));
                List<SmartReal> values = new List<SmartReal>(count);
                // The inner list length follows the force's stored ValueHandles, not the time
                // count.
                foreach (var handle in driving.ValueHandles)
                {
                    values.Add(SmartRealConverter.ToAutomating(handle.SmartObject));
                }
                outValues.Add(values);
            }
        }

        /// <summary>
        /// Sets the forces driving task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="inInterpolationType">the interpolation type</param>
        /// <param name="inTimes">the driving parameter values (time in seconds)</param>
        /// <param name="inForceIds">element ids of the forces</param>
        /// <param name="inValues">the driving parameter values of each force</param>
        public void SetForcesDrivingTask(ElementId inElementId,
                                         ForceDrivingInterpolationType inInterpolationType,
                                         List<SmartReal> inTimes,
                                         List<ElementId> inForceIds,
                                         List<List<SmartReal>> inValues)
        {
            // Force tasks are checked against LicenseModule.Flexibles rather than the kinematics
            // modules the other task kinds use.
            LicenseManager.CheckIsValid(LicenseModule.Flexibles);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "SetForcesDrivingTask");
                Journaling.WriteArgument("inElementId", inElementId);
                Journaling.WriteArgument("inInterpolationType", typeof(ForceDrivingInterpolationType), inInterpolationType);
                Journaling.WriteArgument("inTimes", inTimes);
                Journaling.WriteArgument("inForceIds", inForceIds);
                Journaling.WriteArgument("inValues", inValues);
            }
            ApplicationHost.CheckModifying();
            ForcesDrivingTaskDefinitionEntity task = (ForcesDrivingTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // Only None and Hermite are accepted; any other value throws before the task's times
            // and drivings are touched.
            switch (inInterpolationType)
            {
                case ForceDrivingInterpolationType.None:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.ForceDrivingInterpolationType.None;
                    break;
                case ForceDrivingInterpolationType.Hermite:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.ForceDrivingInterpolationType.Hermite;
                    break;
                default:
                    throw new Exception("Invalid interpolation type.");
            }
            SmartRealHandleListInElement timeHandles = new SmartRealHandleListInElement(null);
            for (int i = 0; i < inTimes.Count; i++)
            {
                timeHandles.Add(new SmartRealHandle(null, UnitType.Duration, SmartRealConverter.FromAutomating(inTimes[i], task.Document)));
            }
            task.TimeHandles = timeHandles;
            // The force drivings are rebuilt in full and replace the old list when it is assigned
            // below.
            ForceDrivingListInElement drivings = new ForceDrivingListInElement(null);
            for (int i = 0; i < inForceIds.Count; i++)
            {
                // Each force id must name a force definition, or the cast throws.
                ForceDriving driving = new ForceDriving(null, (ForceDefinitionEntity)ElementsHost.FindElement(inForceIds[i]));
                // The value unit comes from the force's ActuatableType, so each force's values are
                // tagged in the unit that force declares.
                UnitType unit = driving.Force.ActuatableType;
                SmartRealHandleListInElement values = new SmartRealHandleListInElement(null);
                // Each force takes inTimes.Count values, so inValues[i] must be at least that
                // long.
                for (int j = 0; j < inTimes.Count; j++)
                {
                    values.Add(new SmartRealHandle(null, unit, SmartRealConverter.FromAutomating(inValues[i][j], task.Document)));
                }
                driving.ValueHandles = values;
                drivings.Add(driving);
            }
            task.Drivings = drivings;
        }

        /// <summary>
        /// Creates a forces driving task
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inInterpolationType">the interpolation type</param>
        /// <param name="inTimes">the driving parameter values (time in seconds)</param>
        /// <param name="inForceIds">element ids of the forces</param>
        /// <param name="inValues">the driving parameter values of each force</param>
        /// <returns>the element id of the task</returns>
        public ElementId CreateForcesDrivingTask(DocumentId inDocumentId,
                                                 ForceDrivingInterpolationType inInterpolationType,
                                                 List<SmartReal> inTimes,
                                                 List<ElementId> inForceIds,
                                                 List<List<SmartReal>> inValues)
        {
            // The same Flexibles license check as SetForcesDrivingTask applies before any entity
            // is created.
            LicenseManager.CheckIsValid(LicenseModule.Flexibles);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "CreateForcesDrivingTask");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inInterpolationType", typeof(ForceDrivingInterpolationType), inInterpolationType);
                Journaling.WriteArgument("inTimes", inTimes);
                Journaling.WriteArgument("inForceIds", inForceIds);
                Journaling.WriteArgument("inValues", inValues);
            }
            ApplicationHost.CheckModifying();
            AssemblyDocument document = (AssemblyDocument)DocumentsHost.FindDocument(inDocumentId);
            // The new forces task is configured fully before it is registered.
            ForcesDrivingTaskDefinitionEntity task = new ForcesDrivingTaskDefinitionEntity(document, 0);
            switch (inInterpolationType)
            {
                case ForceDrivingInterpolationType.None:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.ForceDrivingInterpolationType.None;
                    break;
                case ForceDrivingInterpolationType.Hermite:
                    task.InterpolationType = Cad.Design.DB.Simulations.Tasks.ForceDrivingInterpolationType.Hermite;
                    break;
                default:
                    throw new Exception("Invalid interpolation type.");
            }
            SmartRealHandleListInElement timeHandles = new SmartRealHandleListInElement(null);
            for (int i = 0; i < inTimes.Count; i++)
            {
                timeHandles.Add(new SmartRealHandle(null, UnitType.Duration, SmartRealConverter.FromAutomating(inTimes[i], document)));
            }
            task.TimeHandles = timeHandles;
            ForceDrivingListInElement drivings = new ForceDrivingListInElement(null);
            for (int i = 0; i < inForceIds.Count; i++)
            {
                ForceDriving driving = new ForceDriving(null, (ForceDefinitionEntity)ElementsHost.FindElement(inForceIds[i]));
                UnitType unit = driving.Force.ActuatableType;
                SmartRealHandleListInElement values = new SmartRealHandleListInElement(null);
                for (int j = 0; j < inTimes.Count; j++)
                {
                    values.Add(new SmartRealHandle(null, unit, SmartRealConverter.FromAutomating(inValues[i][j], document)));
                }
                driving.ValueHandles = values;
                drivings.Add(driving);
            }
            task.Drivings = drivings;
            // Registration, id creation and journaling of the result happen in the same order as
            // in the other create methods.
            TasksManagementOperation.GetOrCreateManagement(document).AddTask(task);
            ElementId result = ElementsHost.MakeElementId(task);
            if (Journaling.IsOn)
            {
                Journaling.WriteArgument(null, result);
            }
            return result;
        }

        /// <summary>
        /// Gets the visibility change task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="outIsHiding">true to hide, otherwise show</param>
        /// <param name="outRigidGroupIds">element ids of the rigid groups</param>
        public void GetVisibilityChangeTask(ElementId inElementId,
                                            out bool outIsHiding,
                                            out List<ElementId> outRigidGroupIds)
        {
            // The cast throws when the id names anything other than a visibility change task.
            VisibilityChangeTaskDefinitionEntity task = (VisibilityChangeTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // The flag is returned as stored; true means the listed rigid groups are hidden.
            outIsHiding = task.IsHiding;
            // The rigid groups come through a list the caller supplies and the task fills, so an
            // empty list is created first.
            EntityList entities = new EntityList();
            // GetRigidGroups fills the supplied list instead of returning a new one.
            task.GetRigidGroups(entities);
            // The ids keep the order in which the task filled the list.
            outRigidGroupIds = new List<ElementId>(entities.Count);
            foreach (var entity in entities)
            {
                outRigidGroupIds.Add(ElementsHost.MakeElementId(entity));
            }
        }

        /// <summary>
        /// Sets the visibility change task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="inIsHiding">true to hide, otherwise show</param>
        /// <param name="inRigidGroupIds">element ids of the rigid groups</param>
        public void SetVisibilityChangeTask(ElementId inElementId,
                                            bool inIsHiding,
                                            List<ElementId> inRigidGroupIds)
        {
            // The same kinematics license check applies to visibility tasks.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "SetVisibilityChangeTask");
                Journaling.WriteArgument("inElementId", inElementId);
                Journaling.WriteArgument("inIsHiding", inIsHiding);
                Journaling.WriteArgument("inRigidGroupIds", inRigidGroupIds);
            }
            ApplicationHost.CheckModifying();
            VisibilityChangeTaskDefinitionEntity task = (VisibilityChangeTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // The flag is set before the group list, and both are set on the existing task.
            task.IsHiding = inIsHiding;
            // The entity list is sized to the incoming ids, one entry per id.
            EntityList entities = new EntityList(inRigidGroupIds.Count);
            foreach (var elementId in inRigidGroupIds)
            {
                // Each id is resolved and cast to Entity; an id that resolves to a non-Entity
                // object makes the cast throw, so no rigid group type check happens here.
                entities.Add((Entity)ElementsHost.FindElement(elementId));
            }
            // SetRigidGroups takes the whole list in one call.
            task.SetRigidGroups(entities);
        }

        /// <summary>
        /// Creates a visibility change task
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inIsHiding">true to hide, otherwise show</param>
        /// <param name="inRigidGroupIds">element ids of the rigid groups</param>
        /// <returns>the element id of the task</returns>
        public ElementId CreateVisibilityChangeTask(DocumentId inDocumentId,
                                                    bool inIsHiding,
                                                    List<ElementId> inRigidGroupIds)
        {
            // The visibility task creation follows the common order: license, journal,
            // CheckModifying, then the document lookup.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "CreateVisibilityChangeTask");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inIsHiding", inIsHiding);
                Journaling.WriteArgument("inRigidGroupIds", inRigidGroupIds);
            }
            ApplicationHost.CheckModifying();
            AssemblyDocument document = (AssemblyDocument)DocumentsHost.FindDocument(inDocumentId);
            // The task is created against the assembly document and then filled before
            // registration.
            VisibilityChangeTaskDefinitionEntity task = new VisibilityChangeTaskDefinitionEntity(document, 0);
            task.IsHiding = inIsHiding;
            EntityList entities = new EntityList(inRigidGroupIds.Count);
            foreach (var elementId in inRigidGroupIds)
            {
                entities.Add((Entity)ElementsHost.FindElement(elementId));
            }
            // The rigid groups are set on the new task before it is added to the document's task
            // management.
            task.SetRigidGroups(entities);
            // AddTask registers the task, and the id is made only after that.
            TasksManagementOperation.GetOrCreateManagement(document).AddTask(task);
            ElementId result = ElementsHost.MakeElementId(task);
            if (Journaling.IsOn)
            {
                Journaling.WriteArgument(null, result);
            }
            return result;
        }

        /// <summary>
        /// Gets the grip change task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="outIsGripping">true to grip, false to ungrip</param>
        /// <param name="outGrippingRigidGroupId">element id of the gripping rigid group</param>
        /// <param name="outRigidGroupIds">element ids of the gripped rigid groups</param>
        public void GetGripChangeTask(ElementId inElementId,
                                      out bool outIsGripping,
                                      out ElementId outGrippingRigidGroupId,
                                      out List<ElementId> outRigidGroupIds)
        {
            // The cast throws when the id names anything other than a grip change task.
            GripChangeTaskDefinitionEntity task = (GripChangeTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            outIsGripping = task.IsGripping;
            // The gripping group is returned as a single id, separate from the gripped groups.
            outGrippingRigidGroupId = ElementsHost.MakeElementId(task.GrippingRigidGroup);
            // As with visibility tasks, the gripped groups are collected into a list the caller
            // supplies.
            EntityList entities = new EntityList();
            // GetGrippedRigidGroups fills the list in place; its order sets the order of the
            // returned ids.
            task.GetGrippedRigidGroups(entities);
            outRigidGroupIds = new List<ElementId>(entities.Count);
            foreach (var entity in entities)
            {
                outRigidGroupIds.Add(ElementsHost.MakeElementId(entity));
            }
        }

        /// <summary>
        /// Sets the grip change task
        /// </summary>
        /// <param name="inElementId">element id of the task</param>
        /// <param name="inIsGripping">true to grip, false to ungrip</param>
        /// <param name="inGrippingRigidGroupId">element id of the gripping rigid group</param>
        /// <param name="inRigidGroupIds">element ids of the gripped rigid groups</param>
        public void SetGripChangeTask(ElementId inElementId,
                                      bool inIsGripping,
                                      ElementId inGrippingRigidGroupId,
                                      List<ElementId> inRigidGroupIds)
        {
            // The same kinematics license check applies to grip tasks.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "SetGripChangeTask");
                Journaling.WriteArgument("inElementId", inElementId);
                Journaling.WriteArgument("inIsGripping", inIsGripping);
                Journaling.WriteArgument("inGrippingRigidGroupId", inGrippingRigidGroupId);
                Journaling.WriteArgument("inRigidGroupIds", inRigidGroupIds);
            }
            ApplicationHost.CheckModifying();
            GripChangeTaskDefinitionEntity task = (GripChangeTaskDefinitionEntity)ElementsHost.FindElement(inElementId);
            // The grip flag and the gripping group are set before the gripped list, all on the
            // existing task.
            task.IsGripping = inIsGripping;
            // The gripping id must name a rigid group definition, or the cast throws.
            task.GrippingRigidGroup = (RigidGroupDefinitionEntity)ElementsHost.FindElement(inGrippingRigidGroupId);
            // Gripped ids are resolved one by one, and each is only cast to Entity.
            EntityList entities = new EntityList(inRigidGroupIds.Count);
            foreach (var elementId in inRigidGroupIds)
            {
                entities.Add((Entity)ElementsHost.FindElement(elementId));
            }
            // The gripped groups are set in a single call with the whole list.
            task.SetGrippedRigidGroups(entities);
        }

        /// <summary>
        /// Creates a grip change task
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inIsGripping">true to grip, false to ungrip</param>
        /// <param name="inGrippingRigidGroupId">element id of the gripping rigid group</param>
        /// <param name="inRigidGroupIds">element ids of the gripped rigid groups</param>
        /// <returns>the element id of the task</returns>
        public ElementId CreateGripChangeTask(DocumentId inDocumentId,
                                              bool inIsGripping,
                                              ElementId inGrippingRigidGroupId,
                                              List<ElementId> inRigidGroupIds)
        {
            // Grip task creation follows the same order as the other create methods.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "CreateGripChangeTask");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inIsGripping", inIsGripping);
                Journaling.WriteArgument("inGrippingRigidGroupId", inGrippingRigidGroupId);
                Journaling.WriteArgument("inRigidGroupIds", inRigidGroupIds);
            }
            ApplicationHost.CheckModifying();
            AssemblyDocument document = (AssemblyDocument)DocumentsHost.FindDocument(inDocumentId);
            // The new grip task is built against the assembly document.
            GripChangeTaskDefinitionEntity task = new GripChangeTaskDefinitionEntity(document, 0);
            task.IsGripping = inIsGripping;
            // The gripping rigid group is resolved before the gripped list is built.
            task.GrippingRigidGroup = (RigidGroupDefinitionEntity)ElementsHost.FindElement(inGrippingRigidGroupId);
            EntityList entities = new EntityList(inRigidGroupIds.Count);
            foreach (var elementId in inRigidGroupIds)
            {
                entities.Add((Entity)ElementsHost.FindElement(elementId));
            }
            // The gripped groups are set before the task is registered, so it is added fully
            // configured.
            task.SetGrippedRigidGroups(entities);
            // The task is registered with the document's task management and its id is then
            // returned.
            TasksManagementOperation.GetOrCreateManagement(document).AddTask(task);
            ElementId result = ElementsHost.MakeElementId(task);
            if (Journaling.IsOn)
            {
                Journaling.WriteArgument(null, result);
            }
            return result;
        }

        /// <summary>
        /// Gets scenario ids for given document
        /// </summary>
        /// <param name="inDocumentId"></param>
        /// <returns></returns>
        public List<ElementId> GetScenarios(DocumentId inDocumentId)
        {
            // The list is created before the folder lookup so that a document without scenarios
            // yields an empty list.
            List<ElementId> result = new List<ElementId>();
            // The scenarios folder is looked up the same way as the tasks folder; a non-assembly
            // document passes null to GetFolder.
            ScenariosFolderEntity folder = ScenariosFolderEntity.GetFolder(DocumentsHost.FindDocument(inDocumentId) as AssemblyDocument);
            if (folder == null)
            {
                return result;
            }
            // Nested folders are searched through DeepEntities, and only ScenarioEntity instances
            // are kept.
            foreach (var entity in folder.DeepEntities)
            {
                if (entity is ScenarioEntity)
                {
                    result.Add(ElementsHost.MakeElementId(entity));
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the scenario
        /// </summary>
        /// <param name="inElementId">element id of scenario</param>
        /// <param name="outTrackIds">tracks ids</param>
        /// <param name="outTrackNames">tracks names</param>
        /// <param name="outTaskIds">tasks ids</param>
        /// <param name="outTaskIsActives">indications that tasks are active</param>
        /// <param name="outTaskStartTimes">task start times</param>
        /// <param name="outTaskTrackIds">task track ids</param>
        public void GetScenario(ElementId inElementId,
                                out List<byte> outTrackIds,
                                out List<string> outTrackNames,
                                out List<ElementId> outTaskIds,
                                out List<bool> outTaskIsActives,
                                out List<SmartReal> outTaskStartTimes,
                                out List<byte> outTaskTrackIds)
        {
            // The cast throws when the id does not name a scenario.
            ScenarioEntity scenario = (ScenarioEntity)ElementsHost.FindElement(inElementId);
            // Track ids and names are parallel lists, sized from TrackCount.
            outTrackIds = new List<byte>(scenario.TrackCount);
            outTrackNames = new List<string>(scenario.TrackCount);
            // Each track gives its byte id and its name, in the order the scenario holds them.
            foreach (var track in scenario.Tracks)
            {
                outTrackIds.Add(track.Id);
                outTrackNames.Add(track.Name);
            }
            // The four task lists are parallel, so index k describes one scheduled task across all
            // four.
            outTaskIds = new List<ElementId>(scenario.TaskCount);
            outTaskIsActives = new List<bool>(scenario.TaskCount);
            outTaskStartTimes = new List<SmartReal>(scenario.TaskCount);
            outTaskTrackIds = new List<byte>(scenario.TaskCount);
            // Each scenario task wraps a definition together with its scheduling data.
            foreach (var task in scenario.Tasks)
            {
                // The id returned is that of the task definition, not of the scenario task
                // wrapping it, so it can be passed to GetTaskType and the task getters.
                outTaskIds.Add(ElementsHost.MakeElementId(task.Definition));
                outTaskIsActives.Add(task.IsActive);
                outTaskStartTimes.Add(SmartRealConverter.ToAutomating(task.StartTime));
                // TrackId is a byte that links the task to an entry of outTrackIds.
                outTaskTrackIds.Add(task.TrackId);
            }
        }

        /// <summary>
        /// Creates a scenario
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inTrackIds">track ids</param>
        /// <param name="inTrackNames">track names</param>
        /// <param name="inTaskIds">task ids</param>
        /// <param name="inTaskIsActives">indications that tasks are active</param>
        /// <param name="inTaskStartTimes">task start times</param>
        /// <param name="inTaskTrackIds">task track ids</param>
        /// <returns>the element id of the scenario</returns>
        public ElementId CreateScenario(DocumentId inDocumentId,
                                        List<byte> inTrackIds,
                                        List<string> inTrackNames,
                                        List<ElementId> inTaskIds,
                                        List<bool> inTaskIsActives,
                                        List<SmartReal> inTaskStartTimes,
                                        List<byte> inTaskTrackIds)
        {
            // The scenario creation follows the common order: license check, journal,
            // CheckModifying, then the document lookup.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "CreateScenario");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inTrackIds", inTrackIds);
                Journaling.WriteArgument("inTrackNames", inTrackNames);
                Journaling.WriteArgument("inTaskIds", inTaskIds);
                Journaling.WriteArgument("inTaskIsActives", inTaskIsActives);
                Journaling.WriteArgument("inTaskStartTimes", inTaskStartTimes);
                Journaling.WriteArgument("inTaskTrackIds", inTaskTrackIds);
            }
            ApplicationHost.CheckModifying();
            AssemblyDocument document = (AssemblyDocument)DocumentsHost.FindDocument(inDocumentId);
            // The scenario entity is built and filled before it is registered with the document's
            // scenario management.
            ScenarioEntity scenario = new ScenarioEntity(document, 0);
            // Any tracks the new scenario starts with are cleared, so the scenario holds only the
            // tracks passed in.
            scenario.ClearTracks();
            // inTrackIds sets the track count; inTrackNames, when given, must be at least as long.
            for (int i = 0; i < inTrackIds.Count; i++)
            {
                // A null name list is allowed and gives every track a null name; otherwise the
                // name at the same index is used.
                scenario.AddTrack(new ScenarioTrack(null, inTrackIds[i], (inTrackNames == null) ? null : inTrackNames[i]));
            }
            // inTaskIds sets the task count, and the start time, active flag and track id lists
            // must be at least that long.
            for (int i = 0; i < inTaskIds.Count; i++)
            {
                // InsertTask places the task definition at its converted start time and returns
                // the scenario task that wraps it; the id must name a task definition, or the cast
                // throws.
                ScenarioTaskEntity task = scenario.InsertTask(SmartRealConverter.FromAutomating(inTaskStartTimes[i], document), (TaskDefinitionEntity)ElementsHost.FindElement(inTaskIds[i]));
                // The active flag and the track are set on the returned wrapper after insertion.
                task.IsActive = inTaskIsActives[i];
                // The track id is stored as given; this method does not check it against
                // inTrackIds.
                task.TrackId = inTaskTrackIds[i];
            }
            // The duration is recomputed only once every task has been inserted, so it covers the
            // final task set.
            scenario.UpdateDuration();
            // GetOrCreateManagement supplies the scenario management, creating it when missing,
            // and the finished scenario is added there.
            ScenariosManagementOperation.GetOrCreateManagement(document).AddScenario(scenario);
            // The id is made after the scenario is added, then journaled as the return value and
            // returned.
            ElementId result = ElementsHost.MakeElementId(scenario);
            if (Journaling.IsOn)
            {
                Journaling.WriteArgument(null, result);
            }
            return result;
        }

        /// <summary>
        /// Gets simulation ids for given document
        /// </summary>
        /// <param name="inDocumentId"></param>
        /// <returns></returns>
        public List<ElementId> GetSimulations(DocumentId inDocumentId)
        {
            // The list is created first so that a missing simulations folder gives an empty list.
            List<ElementId> result = new List<ElementId>();
            // A non-assembly document becomes null through the `as` cast before GetFolder is
            // called.
            SimulationsFolderEntity folder = SimulationsFolderEntity.GetFolder(DocumentsHost.FindDocument(inDocumentId) as AssemblyDocument);
            if (folder == null)
            {
                return result;
            }
            // Nested folders are included, and only SimulationEntity instances are returned.
            foreach (var entity in folder.DeepEntities)
            {
                if (entity is SimulationEntity)
                {
                    result.Add(ElementsHost.MakeElementId(entity));
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the current simulation
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <returns>element id of the current simulation</returns>
        public ElementId GetCurrentSimulation(DocumentId inDocumentId)
        {
            // Reading the current simulation does not create a folder; the read-only GetFolder is
            // used.
            SimulationsFolderEntity folder = SimulationsFolderEntity.GetFolder(DocumentsHost.FindDocument(inDocumentId) as AssemblyDocument);
            if (folder == null)
            {
                // ElementId.Empty is returned when the document has no simulations folder.
                return ElementId.Empty;
            }
            // The folder's current simulation is converted to an id as it stands.
            return ElementsHost.MakeElementId(folder.CurrentSimulation);
        }

        /// <summary>
        /// Sets the current simulation
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inSimulationId">element id of the simulation to make current</param>
        public void SetCurrentSimulation(DocumentId inDocumentId, ElementId inSimulationId)
        {
            // This setter has no license check; it only journals the call and runs CheckModifying
            // before changing the document.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "SetCurrentSimulation");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inSimulationId", inSimulationId);
            }
            // The modification check runs after journaling and before the folder is looked up or
            // created.
            ApplicationHost.CheckModifying();
            // Unlike GetCurrentSimulation, this uses GetOrCreateFolder, so setting a current
            // simulation creates the simulations folder when the document has none.
            SimulationsFolderEntity folder = SimulationsFolderEntity.GetOrCreateFolder(DocumentsHost.FindDocument(inDocumentId) as AssemblyDocument);
            // The id must name a simulation entity, or the cast throws before the folder's current
            // simulation changes.
            folder.CurrentSimulation = (SimulationEntity)ElementsHost.FindElement(inSimulationId);
        }

        /// <summary>
        /// Creates a kinematics simulation
        /// </summary>
        /// <param name="inDocumentId">document id of kinematic system</param>
        /// <param name="inStartConfigurationId">element id of the start configuration</param>
        /// <param name="inScenarioId">element id of the scenario</param>
        /// <param name="inPositionsPerSecond">number of positions recorded each second</param>
        /// <param name="inStepsPerPosition">number of actual simulation steps between consecutive positions</param>
        /// <param name="inIsRefreshAuto">true in order to specify that this operation is refreshed in automatic operations refresh mode; otherwise false</param>
        /// <returns>the element id of the simulation</returns>
        public ElementId CreateKinematicsSimulation(DocumentId inDocumentId,
                                                    ElementId inStartConfigurationId,
                                                    ElementId inScenarioId,
                                                    SmartInteger inPositionsPerSecond,
                                                    SmartInteger inStepsPerPosition,
                                                    bool inIsRefreshAuto)
        {
            // Simulation creation is checked against the same kinematics modules as the tasks and
            // scenarios.
            LicenseManager.CheckIsValid(Session.KinematicsAllowedModules);
            if (Journaling.IsOn)
            {
                Journaling.WriteCall("ZalsaNiaDesignHost", "Simulations", "CreateKinematicsSimulation");
                Journaling.WriteArgument("inDocumentId", inDocumentId);
                Journaling.WriteArgument("inStartConfigurationId", inStartConfigurationId);
                Journaling.WriteArgument("inScenarioId", inScenarioId);
                Journaling.WriteArgument("inPositionsPerSecond", inPositionsPerSecond);
                Journaling.WriteArgument("inStepsPerPosition", inStepsPerPosition);
                Journaling.WriteArgument("inIsRefreshAuto", inIsRefreshAuto);
            }
            ApplicationHost.CheckModifying();
            AssemblyDocument document = (AssemblyDocument)DocumentsHost.FindDocument(inDocumentId);
            // Unlike tasks and scenarios, the simulation is produced through a creation operation:
            // its inputs are set first and the entity appears only when Create runs.
            KinematicsSimulationCreation operation = new KinematicsSimulationCreation(document, 0);
            // The start configuration must name a configuration entity and the scenario a scenario
            // entity, or the casts throw.
            operation.Configuration = (ConfigurationEntity)ElementsHost.FindElement(inStartConfigurationId);
            operation.Scenario = (ScenarioEntity)ElementsHost.FindElement(inScenarioId);
            // Both rates are converted against the document. With 25 positions per second and 10
            // steps per position, for example, one simulated second holds 250 steps and records 25
            // positions.
            operation.PositionsPerSecond = SmartIntegerConverter.FromAutomating(inPositionsPerSecond, document);
            operation.StepsPerPosition = SmartIntegerConverter.FromAutomating(inStepsPerPosition, document);
            // The refresh flag is stored on the operation before Create runs, so it applies to the
            // created operation.
            operation.IsRefreshAuto = inIsRefreshAuto;
            // Create must run after every input is set, because the simulation entity is read from
            // the operation only afterwards.
            operation.Create();
            // ChildEntity is the entity the operation produced, and its id is what the method
            // returns.
            ElementId result = ElementsHost.MakeElementId(operation.ChildEntity);
            if (Journaling.IsOn)
            {
                Journaling.WriteArgument(null, result);
            }
            return result;
        }

        #endregion
    }
}
