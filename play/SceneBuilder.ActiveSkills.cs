// The start: what the active skills fire (PlayerActiveSkills: companion sheep, explosion, party music,
// explosive bullets) and the companions the buffs bring (Buffs: Christmas spirit, ghost follower).
using UnityEngine;
using Act = EnemyActioner.ActionName;
using Cond = EnemyConditioner.ConditionName;

public static partial class SceneBuilder
{
    static void BuildActiveSkills()
    {
        PlayerActiveSkills skills = player.GetComponent<PlayerActiveSkills>();
        // A toggle per prepared card (abilities): the five slots, their five HUD copies and the choice's drop box.
        for (int i = 0; i < 11; i++) skills.active.Add(false);
        skills.sheep = CompanionPrefab("sheep companion");
        skills.maxSheepsNum = 8;
        skills.explosionPref = SkillExplosionPrefab();
        skills.partyClip = new AudioClip("party music", 30);
        // The explosive bullet is the player's bullet that explodes when it goes.
        SquareBulletShot shot = player.GetComponent<SquareBulletShot>();
        shot.explosiveBullet = Object.Instantiate(shot.bullet);
        shot.explosiveBullet.name = "explosive bullet";
        shot.explosiveBullet.transform.parent = prefabs.transform;
        shot.explosiveBullet.AddComponent<Explosive>().explosionPref = skills.explosionPref;
        Buffs buffs = orange.GetComponent<Buffs>();
        buffs.christmasSpiritPref = CompanionPrefab("christmas spirit");
        buffs.prefGhostFollower = GhostFollowerPrefab();
    }

    // Blasts its square, then after timerDur the squares around it, as far as its range; AutoDestruct removes it.
    static GameObject SkillExplosionPrefab()
    {
        GameObject blast = Prefab("explosion");
        Render(blast);
        Explosion explosion = blast.AddComponent<Explosion>();
        explosion.timerDur = 0.15f;
        explosion.explosionPref = blast; // as in Unity, a copy's reference to its own prefab points at the copy
        blast.AddComponent<AutoDestruct>().timerDur = 0.5f;
        return blast;
    }

    // Gore, sprite, behaviour program (EnemyPortal.control): what a creature of the dungeon is made of.
    static EnemyExecHolder SkillCreature(GameObject body, Square.Type[] walkable, float speed, CreatureType.Team team)
    {
        Make("gore", body).AddComponent<Gore>();
        GameObject sprite = Make("sprite", body);
        Depth(sprite);
        sprite.AddComponent<Animator>();
        SquareMovement move = body.AddComponent<SquareMovement>();
        move.type = Square.Type.creature;
        move.walkableTypes.AddRange(walkable);
        move.allowToLeaveRoom = true;
        move.speed = speed;
        CreatureType creature = body.AddComponent<CreatureType>();
        creature.type = CreatureType.Type.sheep;
        creature.team = team;
        EnemyPortal portal = body.AddComponent<EnemyPortal>();
        portal.render = sprite;
        portal.control = Make("control", body).AddComponent<EnemyExecHolder>();
        Sounder(body);
        return portal.control;
    }

    // A companion of the player's team: fights the monsters of his room (walks into them), runs after him when
    // it strays, and (the third exec, which sheepThrow starts with SpecialAction) flies where he throws it.
    static GameObject CompanionPrefab(string name)
    {
        GameObject sheep = Prefab(name);
        EnemyExecHolder control = SkillCreature(sheep, new[] { Square.Type.empty, Square.Type.door, Square.Type.creature }, 2, CreatureType.Team.player);
        GameObject bar = Make("bar", Make("bar holder", sheep, 0, 1));
        Render(bar);
        HealthBar health = bar.AddComponent<HealthBar>();
        health.healthSprites = Sprites("sheep health", 19);
        sheep.GetComponent<CreatureType>().health = health;
        Death death = sheep.AddComponent<Death>();
        death.victom = Death.Type.sheep;
        health.live = death;
        EnemyExeciutioner fight = SkillExec(control, "fight", 0.3f, 0.5f);
        fight.onStart.Add(Act.target_player);
        State(fight, (Act.jumpX, Cond.isBehInState), (Act.resetSpeed, Cond.always), (Act.companionAttactingTargeting, Cond.always),
            (Act.PM_AddNeighbourSquares, Cond.always), (Act.PM_RemoveUnWalkableSquares, Cond.always), (Act.PM2_nearTarget, Cond.always),
            (Act.PM_PM2, Cond.possible2moreThen0), (Act.choseRandom, Cond.always));
        EnemyExeciutioner catchUp = SkillExec(control, "catch up", 0.4f, 0.6f);
        catchUp.range = 8;
        catchUp.speed = 8;
        State(catchUp, (Act.jumpX, Cond.isBehInState), (Act.target_player, Cond.always), (Act.jumpX, Cond.isTargetInRange),
            (Act.PM_AddNeighbourSquares, Cond.always), (Act.PM_RemoveUnWalkableSquares, Cond.always), (Act.PM2_nearTarget, Cond.always),
            (Act.PM_PM2, Cond.possible2moreThen0), (Act.choseRandom, Cond.always));
        EnemyExeciutioner thrown = SkillExec(control, "thrown", 0.05f, 0.05f);
        thrown.speed = 20;
        thrown.specialActions.Add(Act.State1);
        State(thrown, (Act.doNothing, Cond.always));
        State(thrown, (Act.PM_AddNeighbourSquares, Cond.always), (Act.PM_RemoveUnWalkableSquares, Cond.always),
            (Act.State0, Cond.isNotMoveDirInPM), (Act.moveInDir, Cond.always));
        foreach (EnemyConditioner ifThrown in new[] { fight.GetComponent<EnemyConditioner>(), catchUp.GetComponent<EnemyConditioner>() })
        {
            ifThrown.behIndex = 2; // while the thrown exec is flying, the others wait
            ifThrown.stateIndex = 1;
        }
        return sheep;
    }

    // A harmless monster of the ghost team that walks through walls after the player, room to room, until shot.
    static GameObject GhostFollowerPrefab()
    {
        GameObject ghost = Prefab("ghost follower");
        EnemyExecHolder control = SkillCreature(ghost, new[] { Square.Type.empty, Square.Type.wall, Square.Type.door }, 3, CreatureType.Team.ghost);
        ghost.AddComponent<Monster>().type = Monster.MonsterType.sheep;
        EnemyExeciutioner follow = SkillExec(control, "follow", 0.8f, 1.2f);
        follow.onStart.Add(Act.target_player);
        State(follow, (Act.PM_AddNeighbourSquares, Cond.always), (Act.PM_RemoveUnWalkableSquares, Cond.always),
            (Act.PM2_nearTarget, Cond.always), (Act.PM_PM2, Cond.possible2moreThen0), (Act.choseRandom, Cond.always));
        return ghost;
    }

    // An exec of a behaviour program, run every timerDur seconds; its jumpX ends its turn.
    static EnemyExeciutioner SkillExec(EnemyExecHolder control, string name, float min, float max)
    {
        GameObject obj = Make(name, control.gameObject);
        obj.AddComponent<EnemyActioner>().jump = 100; // before the exec: its Start runs the exec's onStart actions
        EnemyExeciutioner exec = obj.AddComponent<EnemyExeciutioner>();
        obj.AddComponent<EnemyConditioner>();
        obj.AddComponent<EnemyStater>();
        exec.timerDur = new Vector2(min, max);
        return exec;
    }
}
