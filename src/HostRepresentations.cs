/*
 * Lets the automation host work with a design document's representations: listing them, reading
 * the current, detailed, design and simplified ones, making one current, creating new ones, and
 * listing, adding or removing their constituents. Each method resolves its DocumentId through
 * DocumentsHost or its ElementId through ElementsHost, works on the entity model, and turns
 * entities back into ids with ElementsHost.MakeElementId. Methods that change the document write a
 * journal record when journaling is on, then call ApplicationHost.CheckModifying before touching
 * any entity. The two creating methods also journal the id they return, and the getters do
 * neither.
 */
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Elements;

#pragma warning disable CA1822

namespace ZalsaNia.Cad.Design.Automating.Host
{
    /// <summary>
    /// This object is used to manipulate the  representations of a <see cref="DesignDocument"/>.
    /// </summary>
    [Kernel.Automating.Host.Exceptions.ExceptionMappingBehavior(Kernel.Automating.Host.Exceptions.ExceptionMappingBehavior.Notify)]
    class HostRepresentations : IRepresentations
    {
        /// <summary>
        /// Gets All representation contain in a <see cref="Kernel.DB.Documents.Document"/>.
        /// </summary>
        public List<ElementId> GetRepresentations(DocumentId inDocumentId)
        {
            // Starts empty, so a folder holding no representation entities yields an empty list
            // rather than null.
            List<ElementId> z_Result = new List<ElementId>();

            // Get document
            DesignDocument z_Document = DocumentsHost.FindDocument(inDocumentId) as DesignDocument;

            // The folder can hold other entity kinds, so each entity is type-tested and ids are
            // added in the folder's own enumeration order.
            foreach (Entity z_Entity in z_Document.RepresentationsFolderEntity.Entities)
            {
                if (z_Entity is RepresentationEntity)
                    z_Result.Add(ElementsHost.MakeElementId(z_Entity));
            }

            return z_Result;
        }

        /// <summary>
        /// Gets current representation.
        /// </summary>
        public ElementId GetCurrentRepresentation(DocumentId inDocumentId)
        {
            // Get document
            DesignDocument z_Document = DocumentsHost.FindDocument(inDocumentId) as DesignDocument;

            // Reads the document's current-representation property directly;
            // SetCurrentRepresentation changes state through the entity's IsCurrent flag instead.
            return ElementsHost.MakeElementId(z_Document.CurrentRepresentationEntity);
        }

        /// <summary>
        /// Sets current representation.
        /// </summary>
        public void SetCurrentRepresentation(ElementId inElementId)
        {
            // The call is journaled before the modification check, so it is recorded even when
            // that check throws.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall(nameof(ZalsaNiaDesignHost), "Representations", nameof(SetCurrentRepresentation));
                Journaling.WriteArgument("inElementId", inElementId);
            }

            // Runs before the lookup and the flag change, so a refused modification leaves the
            // entity untouched.
            ApplicationHost.CheckModifying();

            // Get representation
            RepresentationEntity z_Entity = (RepresentationEntity)ElementsHost.FindElement(inElementId);
            // The direct cast above throws InvalidCastException when the id resolves to a
            // non-representation element. This method sets only the chosen entity's flag and does
            // nothing itself to other representations.
            z_Entity.IsCurrent = true;
        }

        /// <summary>
        /// Gets the detailed representation.
        /// </summary>
        public ElementId GetDetailedRepresentation(DocumentId inDocumentId)
        {
            // Get document
            DesignDocument z_Document = DocumentsHost.FindDocument(inDocumentId) as DesignDocument;

            // Same lookup pattern as the other getters; only the document property differs.
            return ElementsHost.MakeElementId(z_Document.DetailedRepresentationEntity);
        }

        /// <summary>
        /// Gets the design representation.
        /// </summary>
        public ElementId GetDesignRepresentation(DocumentId inDocumentId)
        {
            // Get document
            DesignDocument z_Document = DocumentsHost.FindDocument(inDocumentId) as DesignDocument;

            // Neither journaled nor checked for modification, since nothing is changed.
            return ElementsHost.MakeElementId(z_Document.DesignRepresentationEntity);
        }

        /// <summary>
        /// Gets the simplified representation.
        /// </summary>
        public ElementId GetSimplifiedRepresentation(DocumentId inDocumentId)
        {
            // Get document
            DesignDocument z_Document = DocumentsHost.FindDocument(inDocumentId) as DesignDocument;

            // Reads the existing simplified representation, whereas CreateSimplifiedRepresentation
            // goes through FindOrCreateSimplifiedRepresentation.
            return ElementsHost.MakeElementId(z_Document.SimplifiedRepresentationEntity);
        }

        /// <summary>
        /// Creates a new simplified representation.
        /// </summary>
        public ElementId CreateSimplifiedRepresentation(DocumentId inDocumentId)
        {
            // Writes the call name and argument first; the result is appended after creation.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall(nameof(ZalsaNiaDesignHost), "Representations", nameof(CreateSimplifiedRepresentation));
                Journaling.WriteArgument("inDocumentId", inDocumentId);
            }

            // Checked before the document is touched, so a refusal creates nothing.
            ApplicationHost.CheckModifying();

            // Get document
            DesignDocument z_Document = DocumentsHost.FindDocument(inDocumentId) as DesignDocument;

            // Create the representation
            ElementId z_SimplifiedRepresentationId = ElementsHost.MakeElementId(z_Document.FindOrCreateSimplifiedRepresentation());

            // The returned id is journaled with a null argument name, after the call record
            // written above.
            if (Journaling.IsOn)
                Journaling.WriteArgument(null, z_SimplifiedRepresentationId);

            // The id refers to whatever entity FindOrCreateSimplifiedRepresentation handed back.
            return z_SimplifiedRepresentationId;
        }

        /// <summary>
        /// Creates a new representation.
        /// </summary>
        public ElementId CreateRepresentation(DocumentId inDocumentId)
        {
            // Journaled in the same order as the other modifying methods: call, argument, then the
            // result after creation.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall(nameof(ZalsaNiaDesignHost), "Representations", nameof(CreateRepresentation));
                Journaling.WriteArgument("inDocumentId", inDocumentId);
            }

            // Must precede construction of the new entity.
            ApplicationHost.CheckModifying();

            // Get document
            DesignDocument z_Document = DocumentsHost.FindDocument(inDocumentId) as DesignDocument;

            // Create the representation
            UserRepresentationEntity z_Entity = new UserRepresentationEntity(z_Document, 0);
            // Adding the entity to the representations folder places it in the collection that
            // GetRepresentations scans.
            z_Document.RepresentationsFolderEntity.AddEntity(z_Entity);
            // The id is made only after the entity has been added to the folder.
            ElementId z_ElementId = ElementsHost.MakeElementId(z_Entity);

            // Records the new id as the call's result.
            if (Journaling.IsOn)
                Journaling.WriteArgument(null, z_ElementId);

            return z_ElementId;
        }

        /// <summary>
        /// Gets the constituents of a representation.
        /// </summary>
        public List<ElementId> GetRepresentationConstituents(ElementId inElementId)
        {
            // Get representation
            RepresentationEntity z_Entity = (RepresentationEntity)ElementsHost.FindElement(inElementId);

            // Filled in the order DeepRepresentationConstituents yields.
            List<ElementId> z_Result = new List<ElementId>();

            // Each constituent entity wraps a source; the returned ids are those source elements,
            // not the wrapper entities.
            foreach (RepresentationConstituentEntity z_Child in z_Entity.DeepRepresentationConstituents)
            {
                z_Result.Add(ElementsHost.MakeElementId(z_Child.Source));
            }

            return z_Result;
        }

        /// <summary>
        /// Adds a constituent into a representation.
        /// </summary>
        public void AddRepresentationConstituent(ElementId inElementId, ElementId inConstituentId)
        {
            // Both ids are journaled, in parameter order.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall(nameof(ZalsaNiaDesignHost), "Representations", nameof(AddRepresentationConstituent));
                Journaling.WriteArgument("inElementId", inElementId);
                Journaling.WriteArgument("inConstituentId", inConstituentId);
            }

            // Checked before either id is resolved or anything is added.
            ApplicationHost.CheckModifying();

            // Get representation
            RepresentationEntity z_Entity = (RepresentationEntity)ElementsHost.FindElement(inElementId);
            // The constituent id is resolved and cast to Entity, and the representation entity's
            // own method does the adding.
            z_Entity.AddRepresentationConstituent((Entity)ElementsHost.FindElement(inConstituentId));
        }

        /// <summary>
        /// Removes a constituent of a representation.
        /// </summary>
        public void RemoveRepresentationConstituent(ElementId inElementId, ElementId inConstituentId)
        {
            // Journaled like AddRepresentationConstituent so that journal records for the two
            // calls take the same shape.
            if (Journaling.IsOn)
            {
                Journaling.WriteCall(nameof(ZalsaNiaDesignHost), "Representations", nameof(RemoveRepresentationConstituent));
                Journaling.WriteArgument("inElementId", inElementId);
                Journaling.WriteArgument("inConstituentId", inConstituentId);
            }

            // Checked before the search, so a refused modification deletes nothing.
            ApplicationHost.CheckModifying();

            // Get representation
            RepresentationEntity z_Entity = (RepresentationEntity)ElementsHost.FindElement(inElementId);
            // Searches by the source entity and gets back the wrapping constituent entity, or null
            // when it is not part of this representation.
            RepresentationConstituentEntity z_Constituent = z_Entity.SearchRepresentationConstituent((Entity)ElementsHost.FindElement(inConstituentId));
            // A source that is not a constituent is silently ignored; when found, the wrapper is
            // deleted, not the source element.
            if (z_Constituent != null)
                Element.Delete(z_Constituent);
        }
    }
}
