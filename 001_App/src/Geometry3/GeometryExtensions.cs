/*
 * Builds changed copies of links, nodes, project items and workspaces: Reassign swaps in a new
 * vector, frame or curve, WithFirstChain replaces geometry with the first chain merged from a list
 * of contacts, and Move applies a transform matrix. Every Move first checks the matrix with
 * IsRotationMatrix under the given tolerance, and on failure logs a warning and returns null, so
 * callers must check the result. Most methods work on a shallow clone, so members they don't
 * replace stay shared with the input. The link Reassign deep clones instead, and the workspace
 * WithFirstChain changes the given workspace itself.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Components; // ComponentNode
using Diagnostics;
using Geometry;
using Mechanics;
using Records4;
using Resources;
using Model.Layout; // Workspace, ProjectItem, ProjectItemLink
using App.Geometry;

namespace Geometry3
{
    /// <summary>
    /// Extensions class containing methods for modifying/creating objects (further refinement may be necessary)
    /// </summary>
    public static class GeometryExtensions
    {
        #region Public Methods

        /// <summary>
        /// Returns a copy of the link with the given vector and curve, or with copies of its own where not given
        /// </summary>
        /// <param name="known"> This link</param>
        /// <param name="rVTLevel">[Optional]The new vector to set to</param>
        /// <param name="plane">[Optional] The new curve to set to</param>
        /// <returns></returns>
        public static ProjectItemLink Reassign(this ProjectItemLink known, Vector3D rVTLevel = null, Curve2 plane = null)
        {
            // A null link is logged and handed straight back, so the caller receives null.
            if (known == null)
            {
                Logger.Warn(StringTable.NullLinkText());
                return known;
            }

            ProjectItemLink creator = Cloner.DeepClone<ProjectItemLink>(known);
            // A given vector is stored by reference, so later changes to it show in the copy.
            // Without one, a fresh deep copy of the original's vector is used.
            creator.Link = rVTLevel == null ? Cloner.DeepClone<Vector3D>(known.Link) : rVTLevel;
            // The curve follows the same rule: a given curve is shared, and a missing one is
            // replaced by a deep copy of the original's.
            creator.Target3 = plane == null ? Cloner.DeepClone<Curve2>(known.Target3) : plane;
            return creator;
        }

        public static ComponentNode Reassign(this ComponentNode level, Vector3D rVTLevel)
        {
            if (level == null)
            {
                Logger.Warn(StringTable.NullNodeText());
                return null;
            }
            // Without a vector no frame can be built, so the call stops with a warning and null.
            if (rVTLevel == null)
            {
                Logger.Warn(StringTable.NullVectorText());
                return null;
            }

            ComponentNode levelCreate = Cloner.ShallowClone<ComponentNode>(level);
            // The new frame keeps the original body's three axes and takes only the given vector
            // as new, and the input node keeps its own body because only the clone's Body is
            // replaced.
            levelCreate.Body = new Frame2(rVTLevel, level.Body.AxisX, level.Body.AxisY, level.Body.AxisZ);
            Logger.Info(StringTable.NodeVectorReassignedText());
            return levelCreate;
        }

        public static ComponentNode Reassign(this ComponentNode level, Frame2 rVTLevel)
        {
            if (level == null)
            {
                Logger.Warn(StringTable.NullNodeText());
                return null;
            }
            ComponentNode levelCreate = Cloner.ShallowClone<ComponentNode>(level);
            // The given frame is stored by reference without a null check, so passing null gives a
            // node with no body.
            levelCreate.Body = rVTLevel;
            Logger.Info(StringTable.NodeFrameReassignedText());
            return levelCreate;
        }

        public static ProjectItemLink WithFirstChain(this ProjectItemLink known, List<Contact> lX)
        {
            if (known == null)
            {
                Logger.Warn(StringTable.NullLinkForContactsText());
                return known;
            }

            ProjectItemLink creator = Cloner.ShallowClone<ProjectItemLink>(known);
            // Contacts are cast to curves and merged at a tolerance of 1e-6. Only the first merged
            // chain is kept and later chains are dropped. Indexing throws if no chain comes back,
            // and a null list throws in Cast.
            creator.Target3 = App.Geometry.GeometryExtensions.MergeCloseChains(lX.Cast<Curve2>().ToList(), 1e-6)[0];
            return creator;

        }

        /// <summary>
        /// Replaces the source of the workspace with the shape decomposed from the first merged chain of the contacts
        /// </summary>
        public static Workspace WithFirstChain(this Workspace level, List<Contact> lX)
        {
            if (level == null)
            {
                Logger.Warn(StringTable.NullWorkspaceForContactsText());
                return level;
            }

            // Unlike the link overload, this writes the decomposed first chain into the given
            // workspace and returns that same object, so every holder of the workspace sees the
            // new source.
            level.Source = GeometryFactory.DecomposeShape((Curve2)App.Geometry.GeometryExtensions.MergeCloseChains(lX.Cast<Curve2>().ToList(), 1e-6)[0], null, 1e-6);

            return level;
        }

        /// <summary>
        /// Generic move definitions, i.e., move the source and the items of the workspace
        /// </summary>
        public static Workspace Move(this Workspace level, Matrix4x4 transformMove, double distKeepTol = 1e-6)
        {
            // The matrix is checked before anything is copied, so a rejected transform leaves no
            // partial copy behind.
            if (!GeometryExtensions3.IsRotationMatrix(transformMove, distKeepTol))
            {
                Logger.Warn(StringTable.InvalidTransformText());
                return null;
            }
            Workspace levelCreate = Cloner.ShallowClone<Workspace>(level);
            // Only the copy's Source is replaced, so the original workspace keeps its
            // untransformed source.
            levelCreate.Source = GeometryExtensions2.ConvertDynamic(levelCreate.Source, transformMove);
            // Each item is checked again against the same matrix; the same tolerance applies
            // there.
            levelCreate.Items = levelCreate.Items.Select(x => x.Move(transformMove, distKeepTol)).ToList();
            return levelCreate;
        }

        public static ProjectItem Move(this ProjectItem RVTPolygon3D, Matrix4x4 transformMove, double distKeepTol = 1e-6)
        {
            if (!GeometryExtensions3.IsRotationMatrix(transformMove, distKeepTol))
            {
                Logger.Warn(StringTable.InvalidTransformText());
                return null;
            }

            ProjectItem creator = Cloner.ShallowClone<ProjectItem>(RVTPolygon3D);
            // The node is transformed on the copy only, so the input item keeps its original node.
            creator.Node = GeometryExtensions2.TransformItem(creator.Node, transformMove);
            return creator;
        }

        public static ComponentNode Move(this ComponentNode levelHost, Matrix4x4 transformMove, double distKeepTol = 1e-6)
        {
            if (!GeometryExtensions3.IsRotationMatrix(transformMove, distKeepTol))
            {
                Logger.Warn(StringTable.InvalidTransformText());
                return null;
            }
            ComponentNode levelCreate = Cloner.ShallowClone<ComponentNode>(levelHost);
            // The copy gets a transformed body, while the input node's body reference is left in
            // place.
            levelCreate.Body = GeometryExtensions2.TransformBy(levelCreate.Body, transformMove);

            return levelCreate;
        }

        public static ProjectItemLink Move(this ProjectItemLink known, Matrix4x4 transformMove, double distKeepTol = 1e-6)
        {
            if (!GeometryExtensions3.IsRotationMatrix(transformMove, distKeepTol))
            {
                Logger.Warn(StringTable.InvalidTransformText());
                return null;
            }
            ProjectItemLink creator = Cloner.ShallowClone<ProjectItemLink>(known);
            // The curve and the vector are moved by the same matrix so they stay in step, and the
            // input link keeps both of its originals.
            creator.Target3 = GeometryExtensions2.TransformItem(creator.Target3, transformMove);
            creator.Link = GeometryExtensions2.TransformBy(creator.Link, transformMove);
            return creator;
        }
        #endregion
    }
}
