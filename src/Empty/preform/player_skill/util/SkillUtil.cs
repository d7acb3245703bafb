/*
 * Picks random skill offers by weight. GetAllSubclassesCached fills a static list with every
 * concrete subclass of a type found in the loaded assemblies. GetRandomSkill instantiates each
 * cached type and keeps those unlocked at the given level as weighted candidates. It draws count
 * picks through MathUtil.SelectByWeight and returns duplicates, so the temporary instances can be
 * freed. Until the cache is filled, there are no candidates.
 */
using Godot;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Empty.preform.player_skill.skills;
using Empty.preform.util;

namespace Empty.preform.player_skill.util;

public abstract class SkillUtil
{
    private static List<Type> _subclassCache = new();
    public static void GetAllSubclassesCached<T>()
    {
        var baseType = typeof(T);
        // Each call replaces the whole cache rather than appending to it.
        _subclassCache = AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(assembly => assembly.GetTypes())
            .Where(t => t.IsClass && !t.IsAbstract && t.IsSubclassOf(baseType))
            .ToList();
    }

    
    public static Godot.Collections.Array<BaseSkill> GetRandomSkill(int count,int level)
    {
        var selectDict = new Godot.Collections.Dictionary<Variant, int>();
        var cacheSkills = new Godot.Collections.Array<BaseSkill>();
        // 缓存所有的技能
        foreach (var skill in _subclassCache)
        {
            // Activator.CreateInstance needs a parameterless constructor; types that are not
            // BaseSkill are skipped.
            if (Activator.CreateInstance(skill) is BaseSkill newObject)
            {
                cacheSkills.Add(newObject);
                // For example, at level 3, skills with AppearLevel 1 and 3 are candidates, while
                // one with AppearLevel 5 is not.
                if (level >= newObject.AppearLevel)
                {
                    selectDict.Add(newObject,newObject.Weight);
                }
            }
        }
        var selectSkill =  new Godot.Collections.Array<BaseSkill>();
        for (var i = 0; i < count; i++)
        {
            // Duplicate copies the chosen node, so the returned skill survives the freeing of the
            // originals below.
            var skill =(BaseSkill) ((BaseSkill)(GodotObject)MathUtil.SelectByWeight(selectDict)).Duplicate();
            selectSkill.Add(skill);
        }
        foreach (var skill in cacheSkills)
        {
            // Every temporary instance is freed, whether it was drawn or not.
            skill.QueueFree();
        }
        cacheSkills.Clear();
        return selectSkill;
    }
}
