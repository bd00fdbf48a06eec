/*
 * Positional record grouping a template name, context values, popup title and feature.
 */
using System.Collections.Generic;
using CalnoVex;

namespace MelmeFen.SmartTemplate;

public record SmartTemplateOptions(string TemplateName, Dictionary<string, string> Context, string PopupTitle, FeatureName FeatureName);
