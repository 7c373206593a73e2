/*
 * Compares the classes of the chosen application schema with those of a named schema in a second
 * model and writes the result file. compareModels builds fresh EAModell maps for both repositories
 * and then walks each element-name map once. The first pass compares matched classes or reports
 * new ones; the second pass reports classes that exist only in the comparison schema.
 * writeDifferences formats the findings for one class. The comparison model path, schema name,
 * results path and check flag must be set before compareModels runs.
 */
using System.Collections;
using System.IO;
using System.Text;
using EA;

/// <summary>
/// Starts the comparison of the application schema with its version in another model and writes the differences.
/// </summary>
public partial class UMLModelCompareModule
{
    /// <summary>
    /// Opens the comparison model, pairs the classes of both application schemas by namespace prefix and name,
    /// compares each pair and reports the classes found on one side only. The results go to m_resultsPath and the list box.
    /// </summary>
    public void compareModels()
    {
        // The module builds its own EAModell for its repository instead of using the main
        // window's.
        m_pEAModell = new EAModell(m_listBoxAusgaben);
        m_pEAModell.generateMaps(m_pRepository, MODUS.XML_SCHEMA, m_listBoxAusgaben);
        m_pEAModell.generateElementMapApplicationSchema(m_pApplicationSchema);

        m_pRepositoryComp = new Repository();
        // The try begins after the repository is created, so finally closes it even on the early
        // returns for an unopenable file or a missing schema.
        try
        {
            if (!m_pRepositoryComp.OpenFile(m_compModelPath))
            {
                writeAusgabe("Vergleichsmodell kann nicht geöffnet werden: " + m_compModelPath, 0);
                return;
            }
            ArrayList applicationSchemas = new ArrayList();
            EAModell.getApplicationSchemas(m_pRepositoryComp.Models.GetAt(0) as Package, applicationSchemas);
            m_pApplicationSchemaComp = null;
            // The loop does not stop at a match, so if several schemas share the name, the last
            // one in the list is used.
            foreach (Package applicationSchema in applicationSchemas)
                if (applicationSchema.Name.CompareTo(m_applicationSchemaCompName) == 0)
                    m_pApplicationSchemaComp = applicationSchema;
            if (m_pApplicationSchemaComp == null)
            {
                writeAusgabe("Applikationsschema " + m_applicationSchemaCompName + " im Vergleichsmodell nicht gefunden", 0);
                return;
            }
            m_pEAModellComp = new EAModell(m_listBoxAusgaben);
            m_pEAModellComp.generateMaps(m_pRepositoryComp, MODUS.XML_SCHEMA, m_listBoxAusgaben);
            m_pEAModellComp.generateElementMapApplicationSchema(m_pApplicationSchemaComp);

            // The results file is created, overwriting any existing one, only after both schemas
            // were found, so a failed lookup writes no file.
            m_writer = new StreamWriter(m_resultsPath, false, Encoding.UTF8);
            writeDatei("Modellvergleich", 1, true);
            writeBoth("Modell: " + m_modelPath + ", Applikationsschema " + m_pApplicationSchema.Name, 0, false);
            writeBoth("Vergleichsmodell: " + m_compModelPath + ", Applikationsschema " + m_pApplicationSchemaComp.Name, 1, false);

            SortedList elements = m_pEAModell.getElementNameMap();
            for (int i = 0; i < elements.Count; ++i)
            {
                Element pElement = elements.GetByIndex(i) as Element;
                // The name map covers the whole repository, so classes outside the application
                // schema are skipped.
                if (!m_pEAModell.isInApplicationSchema(pElement))
                    continue;
                Element pElementComp = m_pEAModellComp.getElementFromName(elements.GetKey(i) as string);
                // A key that exists in both maps and lies in both schemas is compared. Otherwise,
                // such as a key missing from the comparison model, the class is reported as "Neue
                // Klasse" and marked as allowed.
                if (pElementComp != null && m_pEAModellComp.isInApplicationSchema(pElementComp))
                    compareElements(pElement, pElementComp);
                else
                    writeDifferences(pElement.Name, new ArrayList { "Neue Klasse" }, new ArrayList { true });
            }

            // The second pass only reports removals; pairs found in both schemas were already
            // compared in the first pass, so nothing is reported twice.
            SortedList elementsComp = m_pEAModellComp.getElementNameMap();
            for (int i = 0; i < elementsComp.Count; ++i)
            {
                Element pElementComp = elementsComp.GetByIndex(i) as Element;
                if (!m_pEAModellComp.isInApplicationSchema(pElementComp))
                    continue;
                Element pElement = m_pEAModell.getElementFromName(elementsComp.GetKey(i) as string);
                if (pElement == null || !m_pEAModell.isInApplicationSchema(pElement))
                    writeDifferences(pElementComp.Name, new ArrayList { "Entfernte Klasse" }, new ArrayList { false });
            }
            writeAusgabe("Ende Modellvergleich, Ergebnisse in " + m_resultsPath, 0);
        }
        finally
        {
            // m_writer is still null if the method returned before the results file was opened.
            if (m_writer != null)
            {
                m_writer.Close();
                m_writer = null;
            }
            m_pRepositoryComp.CloseFile();
            m_pRepositoryComp.Exit();
        }
    }

    /// <summary>
    /// The element name underlined, then one line per difference; with the upward-compatibility check on, each
    /// line carries its verdict from the parallel list allowedInMinorRevision.
    /// </summary>
    protected void writeDifferences(string elementName, ArrayList differences, ArrayList allowedInMinorRevision)
    {
        writeDatei(elementName, 0, true);
        writeAusgabe(elementName, 0);
        // differences and allowedInMinorRevision are parallel and must have the same length. For
        // example, "Neue Klasse" with true becomes "Neue Klasse (zulässig in einer Minor
        // Revision)".
        for (int i = 0; i < differences.Count; ++i)
        {
            string difference = differences[i] as string;
            if (m_checkUpwardCompatibility)
            {
                if ((bool)allowedInMinorRevision[i])
                    difference = difference + " (zulässig in einer Minor Revision)";
                else
                    difference = difference + " (nicht zulässig in einer Minor Revision)";
            }
            writeBoth(difference, 0, false);
        }
        // A blank line separates the findings of one class from the next.
        writeNewline();
    }
}
